/*
 * Supplies the application's modules, loaded once from the SysModulos business object and kept as
 * a read-only list plus a lookup keyed by the descriptions of each module's SysModulosDTO entries.
 * GetModuleOf looks a module up by a DTO type's full name, so those descriptions act as type
 * names.
 */
using System;
using System.Collections.Generic;
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using JA.Framework.DTO.Resources.Validations;
using JA.Framework.Resources.Exceptions;
using TestUI.DTO;
using JA.Framework.Resources.Utils;

namespace TestUI.Main.Auth
{
    public class ModulesController : AbstractModulesController
    {
        #region private
        private IList<IModule> _modules;
        private IDictionary<string, IModule> _modulesByKey;

        #endregion

        public ModulesController()
        {

        }

        /// <summary>
        /// Built lazily; this property and ModulesByKey share CreateModules, which fills both
        /// fields in one pass.
        /// </summary>
        public override IList<IModule> Modules
        {
            get
            {
                if (_modules == null)
                {
                    CreateModules();
                }

                return _modules;
            }
        }

        protected IDictionary<string, IModule> ModulesByKey
        {
            get
            {
                if (_modulesByKey == null)
                {
                    CreateModules();
                }

                return _modulesByKey;
            }
        }

        /// <summary>
        /// Null throws, and the type must pass DTOValidations. A type whose FullName appears as a
        /// Descripcion under some module returns that module; any other type returns null.
        /// </summary>
        public override IModule GetModuleOf(Type dtoType)
        {
            if( dtoType == null)
            {
                throw new InvalidNullParameterException( "dtoType");
            }

            DTOValidations.Validate( dtoType );

            string key = dtoType.FullName;

            if( ModulesByKey.ContainsKey( key ) )
            {
                return ModulesByKey[ key ];
            }

            return null;
        }

        private void CreateModules()
        {
            IBLLEntity modulosBLL = BLLFactory.Instance.GetAssociated( typeof( SysModulos ) );

            _modules = new System.Collections.ObjectModel.ReadOnlyCollection<IModule>(Collections.CopyTransform<IModule>
                ( modulosBLL.List() ));

            // Dictionary.Add throws ArgumentException if two DTO entries share a description, even
            // under different modules.
            _modulesByKey = new Dictionary<string,IModule>();
            foreach( SysModulos modulo in _modules )
            {
                foreach( SysModulosDTO modulodto in  modulo.ModuloSysModulosDTO )
                {
                    _modulesByKey.Add( modulodto.Descripcion, modulo );
                }
            }
        }
    }
}
