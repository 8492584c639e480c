/*
 * Drives login, logout, the user and role screens and the authorization rules through the running
 * application. Each UI test starts the app with App.Start, works forms by control name through
 * App.Click and App.Control, and scripts the forms and message boxes it expects inside a Dialogs
 * scope whose Messages and Unexpected lists it checks afterwards. Helpers build roles and users
 * with unique names and store them through the business layer picked by entity type, and finally
 * blocks delete what each test stored and log out. The last three tests call UserController and
 * ModulesController directly, with no form shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using JA.Framework.Controller;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIControls;
using TestUI.DTO;
using TestUI.Main;
using TestUI.Main.ABM;
using TestUI.Main.Auth;
using TestUI.Main.Auth.Login;
using TestUI.Main.Base;
using Xunit;
using CheckBox = System.Windows.Forms.CheckBox;
using static TestUI.DTO.SysModulos;

namespace TestUI.Tests
{
    public class AuthTests
    {
        /// <summary>
        /// A module object that carries only the clients module's Id, shared by the controller
        /// tests that need no stored data.
        /// </summary>
        private static readonly SysModulos ModClientes = new SysModulos { Id = ID_CLIENTES };
        /// <summary>
        /// Text of the message box the tests expect whenever the authorization check refuses an
        /// action.
        /// </summary>
        private const string Denied = "No es posible realizar la acción requerida";

        /// <summary>
        /// Expression-bodied, so each use reads the global controller again and sees the state left
        /// by the latest App.Start, LogIn or LogOut.
        /// </summary>
        private static ILoginController Login => GlobalController.Instance.LoginController;

        /// <summary>
        /// Lists every stored entity of T through the business layer for that type; the casts make
        /// the results usable with LINQ.
        /// </summary>
        private static IEnumerable<T> All<T>() => App.BLL(typeof(T)).List().Cast<T>();

        /// <summary>
        /// Loads one stored DTO by id; the user test expects null here once the entity has been
        /// deleted.
        /// </summary>
        private static T Get<T>(Guid id) => (T)App.BLL(typeof(T)).GetDTO(id);

        /// <summary>
        /// Typed as Control so that Text can be set on any kind of field, whatever its class.
        /// </summary>
        private static Control Field(Form form, string name) => App.Control<Control>(form, name);

        /// <summary>
        /// Builds the scripted step for one showing of the login form: fill both fields, then press
        /// btnLogin. An empty name or a wrong password makes the form show an error, and the test
        /// then expects the form to open again.
        /// </summary>
        private static Action<FormLogin> Enter(string userName, string password) => f =>
        {
            Field(f, "txtUserName").Text = userName;
            Field(f, "txtPassword").Text = password;
            App.Click(f, "btnLogin");
        };

        /// <summary>
        /// Persists the entity, asserts that the business layer reports success, and returns the
        /// same instance so the caller can use its Id.
        /// </summary>
        private static T Stored<T>(T entity) where T : IPersistent
        {
            // Any dialog raised while persisting falls inside a Dialogs scope that has nothing
            // scripted.
            using (new Dialogs())
                Assert.True(App.BLL(typeof(T)).Persist(entity));
            return entity;
        }

        private static void Delete(params IPersistent[] entities)
        {
            // Null entries are skipped, so finally blocks can pass entities that were never
            // created, such as own when clients already existed, or role when a test failed before
            // Nuevo.
            foreach (IPersistent entity in entities.Where(e => e != null))
                App.BLL(entity.GetType()).Delete(entity);
        }

        /// <summary>
        /// Each role gets a unique description. A null module gives a role with no module
        /// relations; otherwise the role gets one relation to that module with the given visible
        /// and read-only flags.
        /// </summary>
        private static SysRoles RoleOn(SysModulos module, bool visible, bool readOnly)
        {
            SysRoles role = new SysRoles { Descripcion = App.Unique("rol") };
            if (module != null)
                role.RolesModulosRel.Add(new SysRolesModulosRel { Rol = role, Modulo = module, EsVisible = visible, EsSoloLectura = readOnly });
            return role;
        }

        private static SysUsuarios UserWith(params SysRoles[] roles)
        {
            // Every test user has the password "pw", which the tests later use to log in.
            SysUsuarios user = new SysUsuarios { UserName = App.Unique("usr"), Password = "pw" };
            user.Roles.AddRange(roles);
            return user;
        }

        /// <summary>
        /// The selection is cleared first so that only the matching row is selected; First throws
        /// when no row matches.
        /// </summary>
        private static void SelectRow(Form screen, Func<ListViewItem, bool> row)
        {
            ListView list = App.Control<ListView>(screen, "lvwData");
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(row).Selected = true;
        }

        // The user clicks an item of the ListView inside a CheckedListViewLabel: its box or its text.
        private static ListViewItem Item(CheckedListViewLabel clv, Guid id) => clv.Controls.OfType<ListView>().Single().Items[clv.ItemIDs.IndexOf(id)];

        private static void Check(CheckedListViewLabel clv, Guid id, bool value) => Item(clv, id).Checked = value;

        private static void Select(CheckedListViewLabel clv, Guid id) => Item(clv, id).Selected = true;

        /// <summary>
        /// Two invalid attempts each produce one error message and bring the login form back, and
        /// the third attempt succeeds. A later cancel leaves the same user logged in.
        /// </summary>
        [Fact]
        public void LoginAsksAgainUntilTheDataIsValidAndShowsTheUser()
        {
            App.Start();
            // Starts from a logged-out state, whatever earlier tests left behind.
            Login.LogOut();
            using (MainForm main = new MainForm())
            {
                main.Show();
                Label who = App.Control<Label>(main, "lblWhoLogged");
                // Scripted in order: form with an empty name, its error, form with a wrong
                // password, its error, then the form with valid data.
                using (Dialogs dialogs = new Dialogs()
                    .Form(Enter("", "admin")).MessageBox(DialogResult.OK)
                    .Form(Enter("admin", "wrong")).MessageBox(DialogResult.OK)
                    .Form(Enter("admin", "admin")))
                {
                    App.Click(main, "btnLogin");
                    Assert.Equal("admin", who.Text);
                    // StartsWith is used because only the start of the message text is fixed here.
                    Assert.Equal(2, dialogs.Messages.Count(m => m.StartsWith("Los datos ingresados no son válidos")));
                }

                // Cancelling the form must raise nothing unscripted and must leave the label and
                // the controller's user unchanged.
                using (Dialogs dialogs = new Dialogs().Form<FormLogin>(f => App.Click(f, "btnCancel")))
                {
                    App.Click(main, "btnLogin");
                    Assert.Empty(dialogs.Unexpected);
                }
                Assert.Equal("admin", who.Text);
                Assert.Equal("admin", Login.UserController.User.UserName);
            }
            Login.LogOut();
        }

        /// <summary>
        /// After logout the label shows the placeholder, and each of the four list buttons answers
        /// with the same request to log in, one message box per button.
        /// </summary>
        [Fact]
        public void LogoutResetsTheLabelAndTheListsAskForALogin()
        {
            App.Start();
            using (MainForm main = new MainForm())
            using (Dialogs dialogs = new Dialogs().Form(Enter("admin", "admin"))
                .MessageBox(DialogResult.OK).MessageBox(DialogResult.OK).MessageBox(DialogResult.OK).MessageBox(DialogResult.OK))
            {
                main.Show();
                App.Click(main, "btnLogin");
                Assert.Equal("admin", App.Control<Label>(main, "lblWhoLogged").Text);

                App.Click(main, "btnLogout");
                Assert.Equal("<not logged>", App.Control<Label>(main, "lblWhoLogged").Text);
                foreach (string button in new[] { "btnClientes", "btnClientesCategorias", "btnUsuarios", "btnRoles" })
                    App.Click(main, button);
                // Four clicks give four identical messages, in the order the buttons were pressed.
                Assert.Equal(Enumerable.Repeat("Sorry, you must log-in into the system first", 4), dialogs.Messages);
                Assert.Empty(dialogs.Unexpected);
            }
        }

        [Fact]
        public void UsuariosStoresAUserWithItsRolesWhoCanThenLogIn()
        {
            App.Start();
            App.LogIn("admin", "admin");
            // The role is stored before the screen opens so that it appears among the clvRoles
            // items.
            SysRoles role = Stored(RoleOn(null, false, false));
            string name = App.Unique("usr");
            try
            {
                using (Dialogs dialogs = new Dialogs())
                using (UsuariosABM screen = new UsuariosABM())
                {
                    screen.Show();
                    CheckedListViewLabel roles = App.Control<CheckedListViewLabel>(screen, "clvRoles");

                    App.Click(screen, "btnNuevo");
                    Field(screen, "txtUserName").Text = name;
                    Field(screen, "txtPassword").Text = "pw";
                    Field(screen, "txtFirstName").Text = "Ana";
                    Field(screen, "txtLastName").Text = "Pérez";
                    Check(roles, role.Id, true);
                    App.Click(screen, "btnGuardar");

                    // Single holds because the user name is unique.
                    SysUsuarios stored = All<SysUsuarios>().Single(u => u.UserName == name);
                    Assert.Equal(new[] { "pw", "Ana", "Pérez" }, new[] { stored.Password, stored.FirstName, stored.LastName });
                    Assert.Equal(new[] { role.Id }, stored.Roles.Cast<SysRoles>().Select(r => r.Id));

                    // Selecting admin's row must reload the role checks from admin's roles, which
                    // lack the new role; selecting the new user's row must check it again.
                    SelectRow(screen, r => r.Text == "admin");
                    Assert.DoesNotContain(role.Id, roles.CheckedIDs);
                    SelectRow(screen, r => r.Text == name);
                    Assert.Contains(role.Id, roles.CheckedIDs);
                    // The password field is shown masked.
                    Assert.True(App.Control<TextBoxLabel>(screen, "txtPassword").UseSystemPasswordChar);
                    Assert.Equal("Ana", Field(screen, "txtFirstName").Text);

                    App.Click(screen, "btnModificar");
                    Field(screen, "txtFirstName").Text = "Eva";
                    App.Click(screen, "btnGuardar");
                    Assert.Equal("Eva", Get<SysUsuarios>(stored.Id).FirstName);

                    // Logging in as the new user proves that the stored password works; admin is
                    // logged in again before Eliminar.
                    App.LogIn(name, "pw");
                    Assert.Equal(name, Login.UserController.User.UserName);
                    App.LogIn("admin", "admin");

                    App.Click(screen, "btnEliminar");
                    Assert.DoesNotContain(name, App.Rows(screen));
                    // Deleting the user removes the user but not the role it referenced.
                    Assert.Null(Get<SysUsuarios>(stored.Id));
                    Assert.NotNull(Get<SysRoles>(role.Id));
                    Assert.Equal(new[] { "", "" }, new[] { Field(screen, "txtUserName").Text, Field(screen, "txtFirstName").Text });
                    Assert.Empty(roles.CheckedIDs);
                    Assert.Empty(dialogs.Unexpected);
                }
            }
            finally
            {
                // Found by name again in case the test stopped before Eliminar; after a successful
                // Eliminar the filter finds nothing.
                Delete(All<SysUsuarios>().Where(u => u.UserName == name).ToArray());
                Delete(role);
                Login.LogOut();
            }
        }

        /// <summary>
        /// Checking or unchecking a module edits the relations of the role being edited right away,
        /// the access checkboxes write into the relation of the selected module, and the stored
        /// role keeps exactly what was checked.
        /// </summary>
        [Fact]
        public void RolesKeepsTheCheckedModulesAndTheirAccessInTheRole()
        {
            App.Start();
            App.LogIn("admin", "admin");
            // A second role with no modules, used to check that switching rows reloads the module
            // list and the access fields.
            SysRoles other = Stored(RoleOn(null, false, false));
            SysRoles role = null;
            try
            {
                using (Dialogs dialogs = new Dialogs())
                using (RolesABM screen = new RolesABM())
                {
                    screen.Show();
                    CheckedListViewLabel modules = App.Control<CheckedListViewLabel>(screen, "clvModulos");
                    // The module list offers every stored module, compared as sorted ids so that
                    // order does not matter.
                    Assert.Equal(All<SysModulos>().Select(m => m.Id).OrderBy(id => id), modules.ItemIDs.OrderBy(id => id));
                    Control access = App.Control<GroupBox>(screen, "gbModuloAccess");
                    CheckBox visible = App.Control<CheckBox>(screen, "chkModuloVisible");
                    CheckBox readOnly = App.Control<CheckBox>(screen, "chkModuloSoloLectura");

                    App.Click(screen, "btnNuevo");
                    // After Nuevo, CurrentDTO is the new role, so the relation counts below are
                    // read straight from the object being edited.
                    role = (SysRoles)screen.CurrentDTO;
                    string description = App.Unique("rol");
                    Field(screen, "txtDescripcion").Text = description;
                    Check(modules, ID_SYSTEM, true);
                    Check(modules, ID_CLIENTES, true);
                    // Two checked modules give two relations before anything is saved; unchecking
                    // one leaves only the other.
                    Assert.Equal(2, role.RolesModulosRel.Count);
                    Check(modules, ID_SYSTEM, false);
                    SysRolesModulosRel rel = Assert.IsType<SysRolesModulosRel>(Assert.Single(role.RolesModulosRel));
                    Assert.Equal(ID_CLIENTES, rel.Modulo.Id);

                    // The access group is enabled only while the selected module is checked:
                    // System has been unchecked, so the group is off, and for Clientes it is on.
                    Select(modules, ID_SYSTEM);
                    Assert.False(access.Enabled);
                    Select(modules, ID_CLIENTES);
                    Assert.True(access.Enabled);
                    // The two checkboxes write straight into the selected module's relation
                    // object.
                    visible.Checked = true;
                    readOnly.Checked = true;
                    Assert.True(rel.EsVisible && rel.EsSoloLectura);
                    App.Click(screen, "btnGuardar");

                    // Read back from the store to confirm that the saved relation kept both flags.
                    SysRoles stored = Get<SysRoles>(role.Id);
                    Assert.Equal(description, stored.Descripcion);
                    SysRolesModulosRel storedRel = (SysRolesModulosRel)Assert.Single(stored.RolesModulosRel);
                    Assert.Equal(ID_CLIENTES, storedRel.Modulo.Id);
                    Assert.True(storedRel.EsVisible && storedRel.EsSoloLectura);

                    // Another role shows its own modules and access; then the new one shows its own again.
                    SelectRow(screen, r => r.Text == other.Descripcion);
                    App.Click(screen, "btnModificar");
                    // The other role has no modules, so nothing is checked, and selecting Clientes
                    // neither enables access nor adds a relation.
                    Assert.Empty(modules.CheckedIDs);
                    Select(modules, ID_CLIENTES);
                    Assert.False(access.Enabled);
                    Assert.Empty(((SysRoles)screen.CurrentDTO).RolesModulosRel);
                    App.Click(screen, "btnCancelar");

                    SelectRow(screen, r => r.Text == description);
                    App.Click(screen, "btnModificar");
                    // Editing the new role again shows only Clientes checked, with both access
                    // flags restored from the stored relation.
                    Assert.Equal(new[] { ID_CLIENTES }, modules.CheckedIDs);
                    Select(modules, ID_CLIENTES);
                    Assert.True(access.Enabled && visible.Checked && readOnly.Checked);
                    rel = (SysRolesModulosRel)Assert.Single(((SysRoles)screen.CurrentDTO).RolesModulosRel);
                    Assert.True(rel.EsVisible && rel.EsSoloLectura);

                    // An unchecked module's relation is deleted; Eliminar blanks the fields.
                    Check(modules, ID_CLIENTES, false);
                    App.Click(screen, "btnGuardar");
                    // Saving after unchecking the module deletes the stored relation itself.
                    Assert.Null(Get<SysRolesModulosRel>(rel.Id));
                    App.Click(screen, "btnEliminar");
                    Assert.Equal("", Field(screen, "txtDescripcion").Text);
                    Assert.Empty(modules.CheckedIDs);
                    Assert.Empty(dialogs.Unexpected);
                }
            }
            finally
            {
                // role is still null here when the test failed before Nuevo, and Delete skips it.
                Delete(other, role);
                Login.LogOut();
            }
        }

        /// <summary>
        /// The role is visible and read-only on the clients module, so Nuevo opens the form but the
        /// save is refused, and Modificar and Eliminar are refused too. Each refusal shows Denied,
        /// and the stored clients are unchanged.
        /// </summary>
        [Fact]
        public void ReadOnlyRoleMayPressNuevoInClientesButNotGuardarModificarOrEliminar()
        {
            App.Start();
            SysRoles role = Stored(RoleOn(Get<SysModulos>(ID_CLIENTES), true, true));
            SysUsuarios user = Stored(UserWith(role));
            // A client is created only when none exists, so there is a row to select; own stays
            // null otherwise and is then skipped on cleanup.
            Clientes own = All<Clientes>().Any() ? null : Stored(new Clientes { Codigo = App.Unique("C") });
            Clientes client = All<Clientes>().First();
            // The count is taken now so the test can check at the end that nothing was added or
            // removed.
            int count = App.BLL(typeof(Clientes)).ListCount();
            try
            {
                App.LogIn(user.UserName, "pw");
                // Three message boxes are scripted, one each for the refused Guardar, Modificar
                // and Eliminar.
                using (Dialogs dialogs = new Dialogs().MessageBox(DialogResult.OK).MessageBox(DialogResult.OK).MessageBox(DialogResult.OK))
                using (ClientesABM screen = new ClientesABM())
                {
                    screen.Show();
                    Button save = App.Control<Button>(screen, "btnGuardar");
                    App.Click(screen, "btnNuevo");
                    // Nuevo is allowed because the role is visible.
                    Assert.True(save.Enabled);
                    Field(screen, "txtCodigo").Text = App.Unique("C");
                    App.Click(screen, "btnGuardar");
                    // After the refused save the form stays in edit mode, so Guardar remains
                    // enabled until Cancelar.
                    Assert.True(save.Enabled);
                    App.Click(screen, "btnCancelar");

                    SelectRow(screen, r => client.Equals(r.Tag));
                    App.Click(screen, "btnModificar");
                    // The refused Modificar never enters edit mode, so Guardar stays disabled.
                    Assert.False(save.Enabled);
                    App.Click(screen, "btnEliminar");

                    Assert.Equal(Enumerable.Repeat(Denied, 3), dialogs.Messages);
                    Assert.Empty(dialogs.Unexpected);
                }
                Assert.Equal(count, App.BLL(typeof(Clientes)).ListCount());
                Assert.NotNull(Get<Clientes>(client.Id));
            }
            finally
            {
                Login.LogOut();
                Delete(user, role, own);
            }
        }

        /// <summary>
        /// A bare BaseABM with no controls that takes its business layer from the given type, so a
        /// test can call the protected CanDoAction for any entity type.
        /// </summary>
        private class ScreenOf : BaseABM
        {
            private readonly Type _type;
            public ScreenOf(Type type) => _type = type;
            protected override IBLLPersistent GetBLL() => App.BLL(_type);
            public bool Can(AuthActions action) => CanDoAction(action);
        }

        /// <summary>
        /// The logged-in user's role has no modules. The SysApplication screen is still allowed
        /// Delete, and SaveAs on the Paises screen is refused without any message; after logout,
        /// Add is refused with the Denied message.
        /// </summary>
        [Fact]
        public void ListScreenAllowsATypeOfNoModuleSaveAsQuietlyDeniedAndNothingLoggedOut()
        {
            App.Start();
            SysRoles role = Stored(RoleOn(null, false, false));
            SysUsuarios user = Stored(UserWith(role));
            try
            {
                App.LogIn(user.UserName, "pw");
                using (Dialogs dialogs = new Dialogs().MessageBox(DialogResult.OK))
                using (ScreenOf noModule = new ScreenOf(typeof(SysApplication)))
                using (ScreenOf paises = new ScreenOf(typeof(Paises)))
                {
                    Assert.True(noModule.Can(AuthActions.Delete));
                    Assert.False(paises.Can(AuthActions.SaveAs));
                    // Neither check so far may show a message.
                    Assert.Empty(dialogs.Messages);

                    Login.LogOut();
                    Assert.False(noModule.Can(AuthActions.Add));
                    // Exactly one message, raised by the check made after logout.
                    Assert.Equal(new[] { Denied }, dialogs.Messages);
                }
            }
            finally
            {
                Login.LogOut();
                Delete(user, role);
            }
        }

        /// <summary>
        /// Needs no app or store: a super user, or a user with at least one super role among
        /// ordinary ones, is allowed every action, and a null user or a null module throws.
        /// </summary>
        [Fact]
        public void SuperUserAndSuperRoleMayDoEverythingAndNullsThrow()
        {
            // The controller's own user is an empty user; the three-argument calls below check the
            // user passed to them instead.
            IAuthController auth = new UserController(new SysUsuarios());
            SysUsuarios superUser = new SysUsuarios { IsSuperUser = true };
            SysUsuarios superRole = UserWith(new SysRoles(), new SysRoles { IsSuperRole = true });
            foreach (AuthActions action in Enum.GetValues(typeof(AuthActions)))
            {
                Assert.True(auth.CanDoAction(superUser, ModClientes, action));
                Assert.True(auth.CanDoAction(superRole, ModClientes, action));
            }
            Assert.Throws<InvalidNullParameterException>(() => auth.CanDoAction(null, ModClientes, AuthActions.Add));
            Assert.Throws<InvalidNullParameterException>(() => auth.CanDoAction(superUser, null, AuthActions.Add));
        }

        /// <summary>
        /// Add and CustomAction1 follow EsVisible, and every other action except SaveAs follows not
        /// EsSoloLectura. Roles on the same module add up, so any role that allows an action is
        /// enough.
        /// </summary>
        [Fact]
        public void RelationGrantsAddIfVisibleTheRestIfWritableAndRolesAddUp()
        {
            // The controller's own user, asked without naming it.
            IAuthController reader = new UserController(UserWith(RoleOn(ModClientes, true, true)));
            IAuthController hiddenWriter = new UserController(UserWith(RoleOn(ModClientes, false, false)));
            // SaveAs is left out here and checked separately at the end.
            foreach (AuthActions action in Enum.GetValues(typeof(AuthActions)).Cast<AuthActions>().Where(a => a != AuthActions.SaveAs))
            {
                // For example, reader (visible, read-only) may Add but not Delete, while
                // hiddenWriter (hidden, writable) may Delete but not Add.
                bool byVisible = action == AuthActions.Add || action == AuthActions.CustomAction1;
                Assert.Equal(byVisible, reader.CanDoAction(ModClientes, action));
                Assert.Equal(!byVisible, hiddenWriter.CanDoAction(ModClientes, action));
            }

            // One role grants Add by being visible and the other grants Delete by being writable,
            // so the user holding both gets both.
            SysUsuarios both = UserWith(RoleOn(ModClientes, true, true), RoleOn(ModClientes, false, false));
            Assert.True(reader.CanDoAction(both, ModClientes, AuthActions.Add));
            Assert.True(reader.CanDoAction(both, ModClientes, AuthActions.Delete));

            // A role of another module, no role, or an action the rules do not list: nothing.
            Assert.False(reader.CanDoAction(UserWith(RoleOn(new SysModulos { Id = ID_SYSTEM }, true, false)), ModClientes, AuthActions.Add));
            // A user with no roles gets nothing.
            Assert.False(reader.CanDoAction(UserWith(), ModClientes, AuthActions.Add));
            // SaveAs stays refused even for a visible, writable role.
            Assert.False(reader.CanDoAction(UserWith(RoleOn(ModClientes, true, false)), ModClientes, AuthActions.SaveAs));
        }

        /// <summary>
        /// Types are mapped to their modules: clients to the clients module, role entities to the
        /// system module, countries to the postal-data module. The relation type maps to none, and
        /// Modules holds as many modules as the store.
        /// </summary>
        [Fact]
        public void ModulesControllerFindsTheModuleOfATypeByItsFullName()
        {
            App.Start();
            ModulesController modules = new ModulesController();
            Assert.Equal(ID_CLIENTES, modules.GetModuleOf(typeof(Clientes)).Id);
            Assert.Equal(ID_SYSTEM, modules.GetModuleOf(typeof(SysRoles)).Id);
            Assert.Equal(ID_DATOSPOSTALES, modules.GetModuleOf(typeof(Paises)).Id);
            // A type with no module gives null rather than throwing.
            Assert.Null(modules.GetModuleOf(typeof(SysRolesModulosRel)));
            Assert.Equal(App.BLL(typeof(SysModulos)).ListCount(), modules.Modules.Count);

            Assert.Throws<InvalidNullParameterException>(() => modules.GetModuleOf(null));
            // A null type throws the null-parameter exception, while a type such as string throws
            // InvalidParameterException, unlike the relation type, which gives null.
            Assert.Throws<InvalidParameterException>(() => modules.GetModuleOf(typeof(string)));
        }
    }
}
