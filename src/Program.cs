using System;
using System.Windows.Forms;
using TestUI.BLL;
using TestUI.Main.Auth;
using TestUI.Main.Config;
using JA.Framework.Logging;
using JA.Framework.Authorizations;
using JA.Framework.Config;
using JA.Framework.Controller;
using JA.Framework.Resources.DBScripts;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIHelpers;
using JA.Framework.DTO;
using JA.Framework.BLL;

namespace TestUI.Main
{
    public static class Program
    {
        //Nombre de la aplicacion
        public static string APPNAME = "TestUI";

        //Version de la aplicación
        public static string APPVERSION = "0.1b";

        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Configuración del FW
            if (!ConfigureFW())
                return;

            //Aquí hacemos lo que sea necesario
            Test002();

            Form form = StartForm(args.Length > 0 ? args[0] : null);
            if (form != null)
                Application.Run(form);
        }

        /// <summary>
        /// MainForm, or the screen an argument names: test, repeater or clientesfull, the last two
        /// after a login (null when it is cancelled), as MainForm asks one before its lists.
        /// </summary>
        private static Form StartForm(string screen)
        {
            switch (screen)
            {
                case "test":
                    return new Test();
                case "repeater":
                case "clientesfull":
                    if (!GlobalController.Instance.LoginController.LogIn())
                        return null;
                    return screen == "repeater" ? (Form)new RepeaterControl.FormTestRepeaterControl() : new ABM.ClientesABMFull();
                default:
                    return new MainForm();
            }
        }

        /// <summary>
        /// Returns false whenever startup must stop. Closing on request shows no message, while a
        /// licence failure or any other error is shown to the user before returning false.
        /// </summary>
        private static bool ConfigureFW()
        {
            try
            {
                return (DoConfigureFW());
            }
            catch (CloseApplicationException)
            {
                return false;
            }
            catch (NoValidLicenceException)
            {
                MessageBox.Show("Usted no posee una licencia válida para usar este programa", Program.APPNAME);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Program.APPNAME);
            }

            return false;
        }

        /// <summary>
        /// Initialisation must start, then the assemblies are registered, then the controllers are
        /// set, and only then does it end; licence exceptions raised here reach ConfigureFW.
        /// </summary>
        private static bool DoConfigureFW()
        {
            GlobalController oGlobalController = GlobalController.Instance;

            //Debemos configurar las assemblys que forman nuestra aplicación.
            //Debe inicializarse el EntityWrapper!!!
            oGlobalController.InitializationStart();
            oGlobalController.InitializeAssembly("TestUI.BLL");
            oGlobalController.InitializeAssembly("TestUI.DAL");
            oGlobalController.InitializeAssembly("TestUI.DTO");
            oGlobalController.InitializeAssembly("TestUI.Main");

            //Configuramos los controladores que da el framework para Auth y el Config
            oGlobalController.LoginController = new LoginController();
            // The licence controller is set before InitializationEnd, where startup licence
            // exceptions can arise.
            oGlobalController.LicenceController = new LicenceControllerEntityLimiter();

            oGlobalController.ConfigController = new ConfigurationController();


            oGlobalController.InitializationEnd();

            //Necesario para poder mostrar el progressbar
            // Turning off cross-thread checks lets a worker thread update the progress bar;
            // controls touched this way are no longer protected by those checks.
            Control.CheckForIllegalCrossThreadCalls = false;

            //El UIHelper no va a lanzar una excepción si ' 
            //capturó error cuando realizó el Bind able de un control
            //Esto se debe controlar en la programación!
            UIHelper.AppOnErrorThrowException = false;

            return true;
        }

        private static void TestScripts()
        {
            FWScripts.CreateDatabase("myDB");
            FWScripts.InstallSP("myDB", 3);
        }

        private static void Test001()
        {
            IBLLEntity iBLL = (IBLLEntity)BLLFactory.Instance.Get(typeof(BLLClientes));
            IEntity iDTO = iBLL.GetDTO(new Guid("fa55ad60-d18a-4fce-aedc-9835010b638d"), true);

        }

        private static void Test002()
        {
            JA.Framework.Logging.ILogger iLogger = LoggerFactory.getInstance(typeof(Program));
            iLogger.logError("esto es un error");
            iLogger.logDebug("esto es un debug");
            try
            {
                throw new InvalidParameterException("exception");
            }
            catch (Exception ex)
            {
                iLogger.logError("estamos logueando la excepción", ex);
            }
        }
    }
}
