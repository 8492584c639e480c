using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace JA.Framework.DTO
{
    public interface IEntity
    {
        Guid Id { get; set; }
    }

    public interface IPersistent : IEntity { }

    /// <summary>
    /// Base of the application's DTOs. Two DTOs are equal when they have the same Id; a Guid key
    /// equals the DTO with that Id.
    /// </summary>
    public abstract class DTOBase : IPersistent
    {
        private Guid _id = Guid.NewGuid();

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj is Guid)
                return (Guid)obj == Id;
            IEntity entity = obj as IEntity;
            return entity != null && entity.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    /// <summary>
    /// List property of a DTO. IndexOf, Contains and Remove find items through their Equals, so an
    /// entity or its Id (or whatever key the item type accepts) finds it.
    /// </summary>
    public class EntityList : ArrayList
    {
        private readonly Type _itemType;

        public EntityList(Type itemType)
        {
            _itemType = itemType;
        }

        public Type ItemType
        {
            get { return _itemType; }
        }

        public override int IndexOf(object value)
        {
            for (int i = 0; i < Count; i++)
                if (this[i] != null && this[i].Equals(value))
                    return i;
            return -1;
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override void Remove(object value)
        {
            int index = IndexOf(value);
            if (index >= 0)
                RemoveAt(index);
        }
    }

    /// <summary>
    /// Marks a list property whose items belong to its owner: they are stored with it, deleted with
    /// it, and deleted when taken out of the list. Items of other lists live on their own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OwnedAttribute : Attribute { }

    /// <summary>Creates the DTO types that the initialised assemblies hold.</summary>
    public class EntityFactory
    {
        private static readonly EntityFactory _instance = new EntityFactory();
        private readonly List<Type> _types = new List<Type>();

        public static EntityFactory Instance
        {
            get { return _instance; }
        }

        public IList<Type> Types
        {
            get { return _types; }
        }

        public void Register(Type dtoType)
        {
            if (!_types.Contains(dtoType))
                _types.Add(dtoType);
        }

        /// <summary>A new instance of a registered DTO type, or null for any other type.</summary>
        public IEntity Get(Type dtoType)
        {
            if (!_types.Contains(dtoType))
                return null;
            return (IEntity)Activator.CreateInstance(dtoType);
        }
    }

    /// <summary>
    /// Splits a DTO type's public read/write properties into values, references to other entities,
    /// and entity lists (read-only EntityList properties).
    /// </summary>
    public class EntityProperties
    {
        private static readonly Dictionary<Type, EntityProperties> _cache = new Dictionary<Type, EntityProperties>();

        public readonly List<PropertyInfo> Values = new List<PropertyInfo>();
        public readonly List<PropertyInfo> References = new List<PropertyInfo>();
        public readonly List<PropertyInfo> Lists = new List<PropertyInfo>();

        private EntityProperties(Type dtoType)
        {
            foreach (PropertyInfo p in dtoType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.Name == "Id" || p.GetIndexParameters().Length > 0)
                    continue;
                if (typeof(EntityList).IsAssignableFrom(p.PropertyType))
                    Lists.Add(p);
                else if (!p.CanWrite)
                    continue;
                else if (typeof(IEntity).IsAssignableFrom(p.PropertyType))
                    References.Add(p);
                else
                    Values.Add(p);
            }
        }

        public static EntityProperties Of(Type dtoType)
        {
            lock (_cache)
            {
                EntityProperties result;
                if (!_cache.TryGetValue(dtoType, out result))
                    _cache[dtoType] = result = new EntityProperties(dtoType);
                return result;
            }
        }
    }
}
