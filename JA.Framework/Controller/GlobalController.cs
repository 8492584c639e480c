using System;
using System.Reflection;
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using JA.Framework.Config;
using JA.Framework.DAL;
using JA.Framework.DTO;
using JA.Framework.Resources.DBScripts;
using Npgsql;

namespace JA.Framework.Controller
{
    /// <summary>
    /// Start-up: InitializationStart, InitializeAssembly for each of the application's assemblies,
    /// the controllers, then InitializationEnd.
    /// </summary>
    public class GlobalController
    {
        private static readonly GlobalController _instance = new GlobalController();

        public static GlobalController Instance
        {
            get { return _instance; }
        }

        public ILoginController LoginController { get; set; }
        public ILicenceController LicenceController { get; set; }
        public AbstractConfigurationController ConfigController { get; set; }

        /// <summary>The application's modules controller, for the licence's module look-ups.</summary>
        public IModulesController ModulesController { get; set; }

        public void InitializationStart()
        {
            LoginController = null;
            LicenceController = null;
            ConfigController = null;
            ModulesController = null;
        }

        /// <summary>
        /// Loads the assembly and registers what it holds: DTO types, BLLX classes (as the BLL of DTO
        /// X), the modules controller and the database scripts; then calls each static
        /// ClassInitialization().
        /// </summary>
        public void InitializeAssembly(string assemblyName)
        {
            Assembly assembly = Assembly.Load(assemblyName);
            FWScripts.Register(assembly);
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsAbstract || !type.IsClass)
                    continue;
                if (typeof(IEntity).IsAssignableFrom(type))
                    EntityFactory.Instance.Register(type);
                else if (typeof(IBLLEntity).IsAssignableFrom(type) && type.Name.StartsWith("BLL") && type.GetConstructor(Type.EmptyTypes) != null)
                    BLLFactory.Instance.Register((IBLLEntity)Activator.CreateInstance(type));
                else if (typeof(AbstractModulesController).IsAssignableFrom(type))
                    ModulesController = (IModulesController)Activator.CreateInstance(type);
            }
            foreach (Type type in assembly.GetTypes())
            {
                MethodInfo init = type.GetMethod("ClassInitialization", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (init != null)
                    init.Invoke(null, null);
            }
        }

        /// <summary>
        /// Makes the configured database when it is missing, initialises the licence controller
        /// (which may throw the licence exceptions) and reads the configuration.
        /// </summary>
        public void InitializationEnd()
        {
            string database = new NpgsqlConnectionStringBuilder(Database.ConnectionString).Database;
            if (!FWScripts.ExistsDatabase(database))
            {
                FWScripts.CreateDatabase(database);
                FWScripts.InstallSP(database, FWScripts.LastVersion);
            }
            if (LicenceController != null)
                LicenceController.Initialize();
            if (ConfigController != null)
                ConfigController.Load();
        }
    }
}
