/*
 * Drives licensing through the running application: first-run company data, the registration form,
 * the demo cap on entity counts, and the trial period. The tests read and rewrite the licence file
 * at AbstractLicenceController.LicenceFile directly, so they share it: FirstRunDaysAgo moves its
 * first-run date, and the trial test sets it back to today at the end. Dialogs scopes script the
 * first-run and registration forms and the message boxes each step is expected to raise.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using JA.Framework.Authorizations;
using JA.Framework.Authorizations.Common;
using JA.Framework.Controller;
using JA.Framework.Resources.Exceptions;
using TestUI.DTO;
using TestUI.Main;
using TestUI.Main.Auth;
using TestUI.Main.Auth.FirstRun;
using TestUI.Main.Auth.Registration;
using Xunit;

namespace TestUI.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// Returns only the text of the named control.
        /// </summary>
        private static string Field(Form form, string name)
        {
            return App.Control<Control>(form, name).Text;
        }

        [Fact]
        public void FirstRunAsksAgainUntilANameIsGiven()
        {
            App.Start();
            // With no licence file, Initialize opens FormFirstRun; an empty name is refused with a
            // message and the form opens again.
            File.Delete(AbstractLicenceController.LicenceFile);
            LicenceControllerEntityLimiter licence = new LicenceControllerEntityLimiter();
            using (Dialogs dialogs = new Dialogs()
                .Form<FormFirstRun>(f => App.FillFirstRun(f, ""))
                .MessageBox(DialogResult.OK)
                .Form<FormFirstRun>(f => App.FillFirstRun(f, "ACME")))
            {
                licence.Initialize();
                Assert.StartsWith("Los datos ingresados no son válidos", dialogs.Messages[0]);
                // AllAnswered checks that all three scripted steps were used.
                Assert.True(dialogs.AllAnswered);
            }
            // The licence file exists again after the first run completes.
            Assert.True(File.Exists(AbstractLicenceController.LicenceFile));
        }

        [Fact]
        public void CompanyInfoShowsTheStoredDataAndStoresOnlyWhatIsConfirmed()
        {
            App.Start();
            ILicenceController licence = GlobalController.Instance.LicenceController;
            string address = "Calle " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (new Dialogs().Form<FormFirstRun>(f =>
            {
                // When the company info is edited later, the company name can no longer be
                // changed.
                Assert.False(App.Control<Control>(f, "txtCompanyName").Enabled);
                App.Control<Control>(f, "txtCompanyAddress").Text = address;
                App.Click(f, "btnOK");
            }))
                licence.EditCompanyInfo();
            // The cancelled change must not be stored.
            using (new Dialogs().Form<FormFirstRun>(f =>
            {
                App.Control<Control>(f, "txtCompanyAddress").Text = "not stored";
                App.Click(f, "btnCancel");
            }))
                licence.EditCompanyInfo();

            // Read back by a new controller, as on the next start.
            LicenceControllerEntityLimiter restarted = new LicenceControllerEntityLimiter();
            restarted.Initialize();
            string shown = null;
            using (new Dialogs().Form<FormFirstRun>(f => { shown = Field(f, "txtCompanyAddress") + "|" + Field(f, "txtCompanyName"); App.Click(f, "btnCancel"); }))
                restarted.EditCompanyInfo();
            // The address confirmed with OK comes back joined with the company name, and the
            // cancelled text does not.
            Assert.Equal(address + "|ACME", shown);
        }

        [Fact]
        public void RegistrationStoresTheSerialWhichTheNextStartRefuses()
        {
            App.Start();
            string code = GlobalController.Instance.LicenceController.InstallationCode;
            // Cancelling the registration form makes Register return false; the form shows the
            // current installation code.
            using (Dialogs dialogs = new Dialogs()
                .Form<FormRegistration>(f => { Assert.Equal(code, Field(f, "txtInstallCode")); App.Click(f, "btnCancel"); }))
                Assert.False(new Registration().Register());

            // Pressing OK with no serial shows a message and opens the form again; a given serial
            // is accepted and followed by a message asking for a restart.
            using (Dialogs dialogs = new Dialogs()
                .Form<FormRegistration>(f => App.Click(f, "btnOK"))
                .MessageBox(DialogResult.OK)
                .Form<FormRegistration>(f => { ((FormRegistration)f).Serial = "1234-5678"; App.Click(f, "btnOK"); })
                .MessageBox(DialogResult.OK))
            {
                Assert.True(new Registration().Register());
                Assert.Equal("Debe ingresar un número de registro válido", dialogs.Messages[0]);
                Assert.StartsWith("Debe cerrar y abrir nuevamente el programa", dialogs.Messages[1]);
            }
            // The serial is written into the licence file.
            Assert.Contains("1234-5678", File.ReadAllText(AbstractLicenceController.LicenceFile));

            // After reconfiguring, the installation code is unchanged, yet the licence is not
            // full, because SerialCheck.IsValid refuses every serial, so the main form keeps its
            // demo title.
            Assert.True(App.ConfigureFW());
            Assert.Equal(code, GlobalController.Instance.LicenceController.InstallationCode);
            Assert.False(GlobalController.Instance.LicenceController.IsFull);
            using (MainForm main = new MainForm())
                Assert.Equal("TestUI - Demo Version", main.Text);
        }

        [Fact]
        public void DemoCapRefusesOneMoreClientWithOneMessage()
        {
            // Ten clients are stored; an eleventh is refused with one message even though two
            // message boxes are scripted, and the count stays at ten.
            App.Start();
            App.DeleteAll(typeof(Clientes));
            for (int i = 0; i < 10; i++)
                Assert.True(App.BLL(typeof(Clientes)).Persist(new Clientes { Codigo = "C" + i }));

            using (Dialogs dialogs = new Dialogs().MessageBox(DialogResult.OK).MessageBox(DialogResult.OK))
            {
                Assert.False(App.BLL(typeof(Clientes)).Persist(new Clientes { Codigo = "C10" }));
                Assert.Equal(new[] { "La versión DEMO no permite más entidades de este tipo" }, dialogs.Messages);
            }
            Assert.Equal(10, App.BLL(typeof(Clientes)).ListCount());
            // Client categories are not capped.
            Assert.True(App.BLL(typeof(ClienteCategorias)).Persist(new ClienteCategorias { Descripcion = "Sin tope" }));

            // An existing client is still stored.
            Clientes first = (Clientes)App.BLL(typeof(Clientes)).List()[0];
            first.Nombre = "cambiado";
            // Updating an existing client is still allowed at the cap.
            Assert.True(App.BLL(typeof(Clientes)).Persist(first));
            App.DeleteAll(typeof(Clientes));
        }

        /// <summary>
        /// Exposes the limiter's protected members so the test can call them directly.
        /// </summary>
        private class LimiterProbe : LicenceControllerEntityLimiter
        {
            public bool Limited(IModule module) { return IsEntityCountLimitedIn(module); }
            public int CountOf(IModule module) { return GetEntityCountOf(module); }
        }

        private static SysModulos Module(Guid id)
        {
            return new SysModulos { Id = id };
        }

        [Fact]
        public void EntityLimiterCountsUsersClientsAndAddressesOnly()
        {
            App.Start();
            LimiterProbe probe = new LimiterProbe();
            // Only the system, clients and postal-data modules are limited; a module with a fresh
            // random Id is not.
            Assert.True(probe.Limited(Module(SysModulos.ID_SYSTEM)));
            Assert.True(probe.Limited(Module(SysModulos.ID_CLIENTES)));
            Assert.True(probe.Limited(Module(SysModulos.ID_DATOSPOSTALES)));
            Assert.False(probe.Limited(Module(Guid.NewGuid())));

            App.DeleteAll(typeof(Clientes));
            App.DeleteAll(typeof(Direcciones));
            // Every user except admin is deleted, so the system count below is 1.
            foreach (SysUsuarios user in App.BLL(typeof(SysUsuarios)).List())
                if (user.UserName != "admin")
                    App.BLL(typeof(SysUsuarios)).Delete(user);
            Clientes withAddresses = new Clientes { Codigo = "C1" };
            for (int i = 0; i < 3; i++)
                withAddresses.Direcciones.Add(new Direcciones { Valor = "Calle " + i });
            Assert.True(App.BLL(typeof(Clientes)).Persist(withAddresses));
            Assert.True(App.BLL(typeof(Clientes)).Persist(new Clientes { Codigo = "C2" }));

            // Worked counts: one user (admin) for System, clients C1 and C2 for Clientes, and C1's
            // three addresses for DatosPostales; an unknown module gives -1.
            Assert.Equal(1, probe.CountOf(Module(SysModulos.ID_SYSTEM)));
            Assert.Equal(2, probe.CountOf(Module(SysModulos.ID_CLIENTES)));
            Assert.Equal(3, probe.CountOf(Module(SysModulos.ID_DATOSPOSTALES)));
            Assert.Equal(-1, probe.CountOf(Module(Guid.NewGuid())));
            // A null module throws.
            Assert.Throws<InvalidNullParameterException>(() => probe.Limited(null));
            App.DeleteAll(typeof(Clientes));
        }

        /// <summary>Moves the licence file's first-run date back by days.</summary>
        private static void FirstRunDaysAgo(int days)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(AbstractLicenceController.LicenceFile);
            // The date is written in Unspecified mode, with no time-zone part.
            doc.SelectSingleNode("/LicenceData/FirstRun").InnerText = XmlConvert.ToString(DateTime.Today.AddDays(-days), XmlDateTimeSerializationMode.Unspecified);
            doc.Save(AbstractLicenceController.LicenceFile);
        }

        /// <summary>
        /// A first run 25 days ago leaves 5 days and shows them, so the trial lasts 30 days. At 30
        /// days 0 are left with no error; at 31 the trial has ended.
        /// </summary>
        [Fact]
        public void TrialShowsTheDaysLeftAndEndsAfterTheLastDay()
        {
            App.Start();
            FirstRunDaysAgo(25);
            using (Dialogs dialogs = new Dialogs().MessageBox(DialogResult.OK))
            {
                LicenceControllerTrialDays trial = new LicenceControllerTrialDays();
                trial.Initialize();
                Assert.Equal(5, trial.DaysLeft);
                Assert.Equal("Le quedan 5 días de uso", dialogs.Messages[0]);
            }

            // At exactly 30 days ago no message is scripted and Initialize succeeds with 0 days
            // left.
            FirstRunDaysAgo(30);
            LicenceControllerTrialDays lastDay = new LicenceControllerTrialDays();
            lastDay.Initialize();
            Assert.Equal(0, lastDay.DaysLeft);

            FirstRunDaysAgo(31);
            // Answering No to the expiry message throws NoValidLicenceException.
            using (Dialogs dialogs = new Dialogs().MessageBox(DialogResult.No))
            {
                Assert.Throws<NoValidLicenceException>(() => new LicenceControllerTrialDays().Initialize());
                Assert.StartsWith("Lo siento. Se ha vencido su período de prueba", dialogs.Messages[0]);
            }

            // Answering Yes opens registration; after a serial is entered and its message is
            // answered, Initialize throws CloseApplicationException, with two messages in all.
            using (Dialogs dialogs = new Dialogs()
                .MessageBox(DialogResult.Yes)
                .Form<FormRegistration>(f => { ((FormRegistration)f).Serial = "9999"; App.Click(f, "btnOK"); })
                .MessageBox(DialogResult.OK))
            {
                Assert.Throws<CloseApplicationException>(() => new LicenceControllerTrialDays().Initialize());
                Assert.Equal(2, dialogs.Messages.Count);
            }
            // Puts the first-run date back to today so later tests start inside the trial.
            FirstRunDaysAgo(0);
        }
    }
}
