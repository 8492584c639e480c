/*
 * Drives the WinForms program as a user would. Dialogs answers modal forms from a queue on a
 * UI-thread timer, whose ticks run while a modal dialog pumps messages, so a blocking call such as
 * App.ConfigureFW can be answered from inside the same test. App calls private Program methods by
 * reflection, finds controls by name and rebuilds the PostgreSQL test database and licence file.
 * Parallel test runs are turned off for the assembly because every test shares that database, the
 * licence file and App's static flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JA.Framework.Authorizations.Common;
using JA.Framework.BLL;
using JA.Framework.Controller;
using JA.Framework.DAL;
using JA.Framework.DTO;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TestUI.Tests
{
    /// <summary>
    /// Answers the modal dialogs an action opens, in order: each answer waits for the next open
    /// form it accepts. Message boxes are answered through MessageBox(), which records their text.
    /// </summary>
    public class Dialogs : IDisposable
    {
        /// <summary>
        /// Pending answers are used strictly in order, and a form that the head answer rejects
        /// leaves the queue untouched.
        /// </summary>
        private readonly Queue<Func<Form, bool>> _answers = new Queue<Func<Form, bool>>();
        /// <summary>
        /// Forms already answered or cancelled are kept here while they close, so no later answer
        /// is spent on them.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        private readonly Timer _timer = new Timer { Interval = 50 };
        /// <summary>
        /// This counts ticks in which an open modal form found no matching answer. More than 40
        /// ticks at the 50 ms interval, about two seconds, marks the form as unexpected.
        /// </summary>
        private int _unexpectedTicks;
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Unexpected = new List<string>();

        public Dialogs()
        {
            _timer.Tick += delegate
            {
                _answered.RemoveWhere(f => !f.Visible);
                // The last matching entry in OpenForms is the modal form opened most recently.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !_answered.Contains(f));
                if (form == null)
                    return;
                if (_answers.Count > 0 && _answers.Peek()(form))
                {
                    _answered.Add(form);
                    _answers.Dequeue();
                }
                else if (++_unexpectedTicks > 40)
                {
                    // A dialog nobody expected is closed, so the test fails instead of waiting.
                    Unexpected.Add(form.GetType().Name + ": " + form.Text);
                    _answered.Add(form);
                    _unexpectedTicks = 0;
                    // Setting DialogResult on a modal form closes it, which lets the blocked call
                    // return.
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            _timer.Start();
        }

        public Dialogs Form<T>(Action<T> answer) where T : Form
        {
            _answers.Enqueue(f =>
            {
                if (!(f is T))
                    return false;
                // The answer runs on the UI thread inside the tick, so it can fill controls and
                // click buttons directly.
                answer((T)f);
                return true;
            });
            return this;
        }

        public Dialogs MessageBox(DialogResult result)
        {
            _answers.Enqueue(f =>
            {
                // A message box is recognised by the type name of its form, and its text is read
                // from the form's non-public msgbox_text field.
                if (f.GetType().Name != "MessageBoxForm")
                    return false;
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.DialogResult = result;
                return true;
            });
            return this;
        }

        public bool AllAnswered
        {
            get { return _answers.Count == 0; }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    /// <summary>The program's own steps, driven as a user would.</summary>
    public static class App
    {
        private static bool _started;

        public static T Control<T>(Control parent, string name) where T : Control
        {
            // Find also searches nested controls. If nothing matches, indexing the empty array
            // throws, and a control of the wrong type fails the cast.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static string Unique(string prefix)
        {
            // The N format gives 32 hex digits with no hyphens, and the first 8 follow the prefix,
            // so Unique("cli") is 11 characters long.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The texts of a list screen's rows.</summary>
        public static string[] Rows(Form screen)
        {
            return Control<ListView>(screen, "lvwData").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        public static void Click(Control parent, string name)
        {
            Control<Button>(parent, name).PerformClick();
        }

        /// <summary>Fills FormFirstRun's fields and presses OK.</summary>
        public static void FillFirstRun(Form form, string name)
        {
            Control<Control>(form, "txtCompanyName").Text = name;
            Click(form, "btnOK");
        }

        public static bool ConfigureFW()
        {
            // Invoke returns the result boxed, and exceptions thrown inside ConfigureFW arrive
            // wrapped in TargetInvocationException.
            return (bool)typeof(TestUI.Main.Program).GetMethod("ConfigureFW", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>A new test database and licence file, started through Program.ConfigureFW.</summary>
        public static void StartFresh()
        {
            using (NpgsqlConnection c = Database.Open("postgres"))
                Database.Command(c, "DROP DATABASE IF EXISTS \"" + new NpgsqlConnectionStringBuilder(Database.ConnectionString).Database + "\" WITH (FORCE)").ExecuteNonQuery();
            // Pooled connections to the dropped database would fail if reused, so every pool is
            // emptied.
            NpgsqlConnection.ClearAllPools();
            // With no licence file, ConfigureFW shows the first-run form, which is answered with
            // the company name ACME.
            File.Delete(AbstractLicenceController.LicenceFile);
            using (Dialogs dialogs = new Dialogs().Form<TestUI.Main.Auth.FirstRun.FormFirstRun>(f => FillFirstRun(f, "ACME")))
                Assert.True(ConfigureFW());
            _started = true;
        }

        /// <summary>Starts once for the tests that need a running program.</summary>
        public static void Start()
        {
            if (!_started)
                StartFresh();
        }

        public static void LogIn(string userName, string password)
        {
            using (new Dialogs().Form<TestUI.Main.Auth.Login.FormLogin>(f =>
            {
                Control<Control>(f, "txtUserName").Text = userName;
                Control<Control>(f, "txtPassword").Text = password;
                Click(f, "btnLogin");
            }))
                Assert.True(GlobalController.Instance.LoginController.LogIn());
        }

        public static IBLLPersistent BLL(Type dtoType)
        {
            return (IBLLPersistent)BLLFactory.Instance.GetAssociated(dtoType);
        }

        public static void DeleteAll(Type dtoType)
        {
            foreach (IPersistent entity in BLL(dtoType).List())
                BLL(dtoType).Delete(entity);
        }
    }
}
