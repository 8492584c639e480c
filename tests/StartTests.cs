/*
 * Checks the program's start-up end to end: a fresh start, a repeat of Program.ConfigureFW, a
 * cancelled first run, the private Test002 logging routine and a cached client report. All tests
 * share one database, one licence file and App's started flag, so a test that deletes the licence
 * file starts fresh again before it ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CrystalDecisions.CrystalReports.Engine;
using JA.Framework.Authorizations.Common;
using JA.Framework.Controller;
using TestUI.DTO;
using TestUI.Main.Reports.Clientes;
using Xunit;

namespace TestUI.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartMakesTheDatabaseAsksTheCompanyOnceAndStoresOneConfiguration()
        {
            App.StartFresh();

            Assert.True(File.Exists(AbstractLicenceController.LicenceFile));
            Assert.False(GlobalController.Instance.LicenceController.IsFull);
            Assert.Contains(App.BLL(typeof(SysUsuarios)).List().Cast<SysUsuarios>(), u => u.UserName == "admin");
            SysApplication config = (SysApplication)GlobalController.Instance.ConfigController.Config;
            Assert.Equal("TestUI", config.Name);
            Assert.Equal("0.1b", config.Version);

            // A second start opens no dialog and stores no other configuration.
            using (Dialogs dialogs = new Dialogs().MessageBox(System.Windows.Forms.DialogResult.OK))
            {
                // The queued message-box answer is used only if a box opens, so an empty Messages
                // list shows that the second start showed none.
                Assert.True(App.ConfigureFW());
                Assert.Empty(dialogs.Messages);
            }
            // One SysApplication row with an unchanged Id shows that the second start reused the
            // stored configuration and added none.
            Assert.Equal(1, App.BLL(typeof(SysApplication)).ListCount());
            Assert.Equal(config.Id, ((SysApplication)GlobalController.Instance.ConfigController.Config).Id);
        }

        [Fact]
        public void CancellingTheFirstRunEndsStartUpWithNoMessage()
        {
            App.Start();
            // With no licence file, ConfigureFW goes back to the first-run form, and the queued
            // answer cancels it.
            File.Delete(AbstractLicenceController.LicenceFile);
            using (Dialogs dialogs = new Dialogs().Form<TestUI.Main.Auth.FirstRun.FormFirstRun>(f => App.Click(f, "btnCancel")).MessageBox(System.Windows.Forms.DialogResult.OK))
            {
                Assert.False(App.ConfigureFW());
                Assert.Empty(dialogs.Messages);
            }
            Assert.False(File.Exists(AbstractLicenceController.LicenceFile));
            // Start only checks App's flag, so without this later tests would run with no licence
            // file.
            App.StartFresh();
        }

        [Fact]
        public void Test002LogsTheErrorTheDebugLineAndTheException()
        {
            string log = System.Configuration.ConfigurationManager.AppSettings["LogFile"];
            // Deleting the log first means only lines written by this call can match the
            // assertions below.
            File.Delete(log);

            // Test002 is private and static, so it is reached by reflection and called with no
            // arguments.
            typeof(TestUI.Main.Program).GetMethod("Test002", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            string[] lines = File.ReadAllLines(log);
            Assert.Contains(lines, l => l.Contains(" ERROR TestUI.Main.Program - esto es un error"));
            Assert.Contains(lines, l => l.Contains(" DEBUG TestUI.Main.Program - esto es un debug"));
            Assert.Contains(lines, l => l.Contains(" ERROR TestUI.Main.Program - estamos logueando la excepción"));
            Assert.Contains(lines, l => l.Contains("InvalidParameterException"));
            Assert.Contains(lines, l => l.Contains("Test002"));
        }

        [Fact]
        public void CachedReportCreatesTheClientReportWithItsFiveSections()
        {
            repClientes report = Assert.IsType<repClientes>(new CachedrepClientes().CreateReport());

            // Assert.Equal compares the two collections item by item, so the five sections must
            // also come in this order.
            Assert.Equal(report.ReportDefinition.Sections,
                new[] { report.Section1, report.Section2, report.Section3, report.Section4, report.Section5 });
        }
    }
}
