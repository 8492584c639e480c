using System.Collections;
using JA.Framework.BLL;
using JA.Framework.Config;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;
using TestUI.DTO;

namespace TestUI.Main.Config
{
    public class ConfigurationController : AbstractConfigurationController
    {
        public ConfigurationController()
            : base()
        {
        }

        protected override IConfiguration GetConfiguration()
        {
            return ReadConfiguration();
        }

        public override void Save()
        {
            // Persist is handed a SysApplication, so any other Config type is rejected before the
            // BLL lookup.
            if (!(Config is SysApplication))
            {
                throw new InvalidFieldValueException(this, "Config");
            }
            IBLLPersistent bll = (IBLLPersistent)BLLFactory.Instance.GetAssociated(typeof(SysApplication));
            if (bll == null)
            {
                throw new InvalidReturnedValueException(BLLFactory.Instance, "GetAssociated");
            }
            bll.Persist(Config as SysApplication);
        }

        /// <summary>
        /// Lee los datos de la configuración
        /// </summary>
        /// <returns>IConfiguration</returns>
        private IConfiguration ReadConfiguration()
        {
            IBLLPersistent bll = (IBLLPersistent)BLLFactory.Instance.GetAssociated(typeof(SysApplication));
            if (bll == null)
            {
                throw new InvalidReturnedValueException(BLLFactory.Instance, "GetAssociated");
            }
            IList info = bll.List();
            // The first stored record is reused; with none, or a null list, a new one is built and
            // persisted.
            if (info != null && 0 < info.Count)
            {
                return (SysApplication)info[0];
            }
            SysApplication result = (SysApplication)EntityFactory.Instance.Get(typeof(SysApplication));
            if (result == null)
            {
                throw new InvalidReturnedValueException(EntityFactory.Instance, "Get");
            }
            result.Name = Program.APPNAME;
            result.Version = Program.APPVERSION;
            // Persisting here lets the next read find this record instead of building another.
            bll.Persist(result);
            return result;
        }
    }
}
