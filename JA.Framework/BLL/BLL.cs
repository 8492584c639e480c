using System;
using System.Collections;
using System.Collections.Generic;
using JA.Framework.Authorizations;
using JA.Framework.Controller;
using JA.Framework.DAL;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;

namespace JA.Framework.BLL
{
    public interface IBLLEntity
    {
        Type DTOType { get; }
        /// <summary>A new, unsaved DTO.</summary>
        IEntity GetDTO();
        /// <summary>The stored DTO with that Id, or null.</summary>
        IEntity GetDTO(Guid id);
        IEntity GetDTO(Guid id, bool throwIfNotFound);
        IList List();
        int ListCount();
    }

    public interface IBLLPersistent : IBLLEntity
    {
        /// <summary>Stores dto and every entity it reaches; false when the licence refused a new one.</summary>
        bool Persist(IPersistent dto);
        void Delete(IPersistent dto);
    }

    /// <summary>The BLL of a DTO type that has no BLL of its own.</summary>
    public class BLLPersistent : IBLLPersistent
    {
        private readonly Type _dtoType;

        public BLLPersistent(Type dtoType)
        {
            _dtoType = dtoType;
        }

        public Type DTOType
        {
            get { return _dtoType; }
        }

        public IEntity GetDTO()
        {
            return (IEntity)Activator.CreateInstance(_dtoType);
        }

        public IEntity GetDTO(Guid id)
        {
            return GetDTO(id, false);
        }

        public IEntity GetDTO(Guid id, bool throwIfNotFound)
        {
            IEntity result = EntityDAL.Load(_dtoType, id);
            if (result == null && throwIfNotFound)
                throw new EntityNotFoundException(_dtoType, id);
            return result;
        }

        public IList List()
        {
            return EntityDAL.List(_dtoType);
        }

        public int ListCount()
        {
            return EntityDAL.Count(_dtoType);
        }

        public bool Persist(IPersistent dto)
        {
            return AnalizeAndPersistDTO(dto);
        }

        public void Delete(IPersistent dto)
        {
            EntityDAL.Delete(dto);
        }

        /// <summary>
        /// Stores dto and every entity it reaches in one transaction. When the licence controller
        /// refuses the new entities among them, nothing is stored and false is returned.
        /// </summary>
        public static bool AnalizeAndPersistDTO(IPersistent dto)
        {
            if (dto == null)
                throw new InvalidNullParameterException("dto");
            return EntityDAL.Save(dto, CanStoreNew);
        }

        private static bool CanStoreNew(IList<IEntity> added)
        {
            ILicenceController licence = GlobalController.Instance.LicenceController;
            List<Type> dtoTypes = new List<Type>();
            foreach (IEntity dto in added)
                if (!dtoTypes.Contains(dto.GetType()))
                    dtoTypes.Add(dto.GetType());
            return licence == null || licence.CanStoreNew(dtoTypes);
        }
    }

    /// <summary>The BLL of each DTO type: its BLLX class when one was registered, else a BLLPersistent.</summary>
    public class BLLFactory
    {
        private static readonly BLLFactory _instance = new BLLFactory();
        private readonly Dictionary<Type, IBLLEntity> _byDTOType = new Dictionary<Type, IBLLEntity>();

        public static BLLFactory Instance
        {
            get { return _instance; }
        }

        public void Register(IBLLEntity bll)
        {
            lock (_byDTOType)
                _byDTOType[bll.DTOType] = bll;
        }

        public IBLLEntity GetAssociated(Type dtoType)
        {
            lock (_byDTOType)
            {
                IBLLEntity bll;
                for (Type t = dtoType; t != null; t = t.BaseType)
                    if (_byDTOType.TryGetValue(t, out bll))
                        return bll;
                bll = new BLLPersistent(dtoType);
                _byDTOType[dtoType] = bll;
                return bll;
            }
        }

        /// <summary>The registered BLL of class bllType.</summary>
        public object Get(Type bllType)
        {
            lock (_byDTOType)
                foreach (IBLLEntity bll in _byDTOType.Values)
                    if (bll.GetType() == bllType)
                        return bll;
            return Activator.CreateInstance(bllType);
        }
    }
}
