using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using JA.Framework.Authorizations.Data;
using JA.Framework.Controller;
using JA.Framework.Logging;
using JA.Framework.Resources.Exceptions;

namespace JA.Framework.Authorizations.Common
{
    /// <summary>
    /// Keeps the licence data (company, installation code, serial, first-run date) in the file named
    /// by the LicenceFile setting. A stored serial makes the installation full only when SerialCheck
    /// accepts it, on the start after it was entered.
    /// </summary>
    public abstract class AbstractLicenceController : ILicenceController
    {
        private LicenceData _data;

        public bool IsFull { get; private set; }

        public string InstallationCode
        {
            get { return _data.InstallationCode; }
        }

        protected DateTime FirstRun
        {
            get { return _data.FirstRun; }
        }

        public static string LicenceFile
        {
            get { return ConfigurationManager.AppSettings["LicenceFile"] ?? "JA.Framework.lic"; }
        }

        public virtual void Initialize()
        {
            if (File.Exists(LicenceFile))
            {
                using (FileStream file = File.OpenRead(LicenceFile))
                    _data = (LicenceData)new System.Xml.Serialization.XmlSerializer(typeof(LicenceData)).Deserialize(file);
            }
            else
            {
                _data = new LicenceData();
                _data.InstallationCode = Guid.NewGuid().ToString("N").ToUpperInvariant();
                _data.FirstRun = DateTime.Today;
                _data.Company = new CompanyInfo();
                if (!EditCompanyInfo(_data.Company))
                    throw new CloseApplicationException();
                Write();
            }
            IsFull = _data.Serial != null && SerialCheck.IsValid(_data.InstallationCode, _data.Serial);
        }

        private void Write()
        {
            using (FileStream file = File.Create(LicenceFile))
                new System.Xml.Serialization.XmlSerializer(typeof(LicenceData)).Serialize(file, _data);
        }

        /// <summary>Edits the stored company data; stored only when the edit is confirmed.</summary>
        public void EditCompanyInfo()
        {
            CompanyInfo copy = _data.Company.Clone();
            if (EditCompanyInfo(copy))
            {
                _data.Company = copy;
                Write();
            }
        }

        /// <summary>Lets the user fill companyInfo; false when cancelled.</summary>
        protected abstract bool EditCompanyInfo(ICompanyInfo companyInfo);

        /// <summary>Stores the serial; it is checked on the next start.</summary>
        public bool EnterSerial(string serial)
        {
            _data.Serial = serial;
            Write();
            return true;
        }

        public virtual bool CanStoreNew(IEnumerable<Type> dtoTypes)
        {
            return true;
        }
    }

    /// <summary>
    /// While not full, each limited module holds at most entityMaxCount entities, as
    /// GetEntityCountOf counts them: new entities that take a module past it are refused.
    /// </summary>
    public abstract class AbstractLicenceControllerEntityLimiter : AbstractLicenceController
    {
        private readonly int _entityMaxCount;

        protected AbstractLicenceControllerEntityLimiter() : this(10) { }

        protected AbstractLicenceControllerEntityLimiter(int entityMaxCount)
        {
            _entityMaxCount = entityMaxCount;
        }

        public override bool CanStoreNew(IEnumerable<Type> dtoTypes)
        {
            IModulesController modules = GlobalController.Instance.ModulesController;
            if (IsFull || modules == null)
                return true;
            List<IModule> asked = new List<IModule>();
            foreach (Type dtoType in dtoTypes)
            {
                IModule module = modules.GetModuleOf(dtoType);
                if (module == null || asked.Contains(module))
                    continue;
                asked.Add(module);
                if (IsEntityCountLimitedIn(module) && GetEntityCountOf(module) > _entityMaxCount)
                {
                    EntityMaxCountReached(module);
                    return false;
                }
            }
            return true;
        }

        protected abstract bool IsEntityCountLimitedIn(IModule module);
        protected abstract int GetEntityCountOf(IModule module);
        protected abstract void EntityMaxCountReached(IModule module);
    }

    /// <summary>While not full, the program runs DaysTrial days from the first run.</summary>
    public abstract class AbstractLicenceControllerTrialDays : AbstractLicenceController
    {
        private readonly int _daysTrial;

        protected AbstractLicenceControllerTrialDays() : this(30) { }

        protected AbstractLicenceControllerTrialDays(int daysTrial)
        {
            _daysTrial = daysTrial;
        }

        public int DaysLeft
        {
            get { return _daysTrial - (DateTime.Today - FirstRun.Date).Days; }
        }

        public override void Initialize()
        {
            base.Initialize();
            if (IsFull)
                return;
            if (DaysLeft >= 0)
                TrialOK();
            else
            {
                TrialExpired();
                throw new NoValidLicenceException();
            }
        }

        protected virtual void TrialOK()
        {
            LoggerFactory.getInstance(GetType()).logDebug(string.Format("Trial: {0} days left", DaysLeft));
        }

        protected abstract void TrialExpired();
    }
}
