/*
 * Drives the client screens, and the framework pieces behind them, through xUnit facts. Each fact
 * starts the application and logs in through the constructor, and logs out in Dispose. Screens are
 * shown non-modally and worked through App helpers that find controls by name, click buttons and
 * read list rows. Modal dialogs that a click raises are answered by a Dialogs scope set up before
 * the click. Results are checked on screen and in storage through App.BLL. Facts that add clients
 * or addresses clear them first and last to stay under the demo licence limit.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JA.Framework.Controller;
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIControls;
using JA.Framework.UIHelpers;
using TestUI.DTO;
using TestUI.Main;
using TestUI.Main.ABM;
using TestUI.Main.Base.Forms;
using Xunit;
using CheckBox = JA.Framework.UIControls.CheckBox;

namespace TestUI.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so the constructor and Dispose wrap every test in
    /// one login and one logout.
    /// </summary>
    public class ScreenTests : IDisposable
    {
        public ScreenTests()
        {
            App.Start();
            // Every fact works as admin. The ClientesFull fact logs in again through the login
            // screen with the same pair.
            App.LogIn("admin", "admin");
        }

        public void Dispose()
        {
            // Ends the session the constructor opened, so the next fact's LogIn starts from a
            // logged-out state.
            GlobalController.Instance.LoginController.LogOut();
        }

        /// <summary>
        /// Returns the form it got, so a test can write using (X f = Show(new X())). DoEvents lets
        /// the form handle its pending load and paint messages before the test touches its
        /// controls.
        /// </summary>
        private static T Show<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Set and Get go through Control.Text, so one pair serves any control found by name.
        /// </summary>
        private static void Set(Control form, string name, string text) => App.Control<Control>(form, name).Text = text;

        private static string Get(Control form, string name) => App.Control<Control>(form, name).Text;

        /// <summary>
        /// Every ABM screen here keeps its rows in a ListView named lvwData.
        /// </summary>
        private static ListView List(Form form) => App.Control<ListView>(form, "lvwData");

        /// <summary>
        /// Single throws when no row, or more than one row, has that text, so row texts must be
        /// unique on the screen. Selecting the row is what loads that entity into the edit fields.
        /// </summary>
        private static void Select(Form form, string row) => List(form).Items.Cast<ListViewItem>().Single(i => i.Text == row).Selected = true;

        /// <summary>The texts a combo offers.</summary>
        private static string[] Items(ComboBoxLabel combo) => combo.Controls.OfType<ComboBox>().Single().Items.Cast<object>().Select(o => o.ToString()).ToArray();

        /// <summary>The text of every stored T, sorted.</summary>
        private static string[] All<T>(Func<T, string> text) => App.BLL(typeof(T)).List().Cast<T>().Select(text).OrderBy(t => t).ToArray();

        /// <summary>
        /// The result is cast with as, so an id with nothing stored gives null, which the delete
        /// checks below rely on.
        /// </summary>
        private static T Stored<T>(Guid id) where T : class => App.BLL(typeof(T)).GetDTO(id) as T;

        /// <summary>The screen of that type a button of form opened (non-modal).</summary>
        private static Form Opened(Form form, string button, Type screen)
        {
            App.Click(form, button);
            Application.DoEvents();
            // The screen is found in OpenForms by exact type, so a second open screen of that type
            // would make Single throw. Callers dispose each screen before opening the next.
            return Application.OpenForms.Cast<Form>().Single(f => f.GetType() == screen);
        }

        /// <summary>What the one T dialog that action opens shows; the dialog is closed with OK.</summary>
        private static string[] Answer<T>(Action action, Func<T, string[]> read) where T : Form
        {
            // Stays null when no T dialog appears while action runs, and callers then get null.
            string[] shown = null;
            // The handler reads the dialog first, then sets DialogResult to OK. On a modal form
            // that ends its ShowDialog, so action can return.
            using (Dialogs dialogs = new Dialogs().Form<T>(f => { shown = read(f); f.DialogResult = DialogResult.OK; }))
            {
                action();
                // Any other dialog the action raised fails the test.
                Assert.Empty(dialogs.Unexpected);
            }
            return shown;
        }

        /// <summary>The lines ShowValidationErrors lists.</summary>
        private static string[] ValidationErrors(Action action) =>
            Answer<ShowValidationErrors>(action, f => App.Control<ListBox>(f, "lbErrors").Items.Cast<object>().Select(o => o.ToString()).ToArray());

        /// <summary>The caption and text of a message box.</summary>
        private static string[] Message(Action action) =>
            Answer<Form>(action, f => new[] { f.Text, (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) });

        /// <summary>A MainForm button opens a T modally.</summary>
        private static void OpensFromMain<T>(string button) where T : Form
        {
            // MainForm is shown non-modally, but its button opens T modally. The handler's Close
            // is what lets App.Click return.
            using (MainForm main = Show(new MainForm()))
            using (Dialogs dialogs = new Dialogs().Form<T>(f => f.Close()))
            {
                App.Click(main, button);
                // Proves a T dialog actually appeared; a button that opened nothing would
                // otherwise pass.
                Assert.True(dialogs.AllAnswered);
                Assert.Empty(dialogs.Unexpected);
            }
        }

        /// <summary>No clients nor addresses: the demo licence holds at most 10 of each.</summary>
        private static void Clean()
        {
            App.DeleteAll(typeof(Clientes));
            App.DeleteAll(typeof(Direcciones));
        }

        /// <summary>
        /// Sorts each item into the client's lists by runtime type: Telefonos and EMails into their
        /// own lists, anything else into Direcciones. It then persists client and items in one
        /// call.
        /// </summary>
        private static Clientes NewClient(string apellido, params IPersistent[] items)
        {
            // Unique gives each client a fresh Codigo, which validation requires. Nombre "N" makes
            // the row text "apellido, N" that later tests select by.
            Clientes client = new Clientes { Codigo = App.Unique("C"), Apellido = apellido, Nombre = "N" };
            foreach (IPersistent item in items)
            {
                if (item is Telefonos) client.Telefonos.Add(item);
                else if (item is EMails) client.EMails.Add(item);
                else client.Direcciones.Add(item);
            }
            // Persist reports success as a bool; a false here stops a test that would go on with
            // an unsaved client.
            Assert.True(App.BLL(typeof(Clientes)).Persist(client));
            return client;
        }

        [Fact]
        public void ClientesListsStoresEditsCancelsAndDeletesClients()
        {
            // Starts with no clients, so the row checks below see only the two added here.
            App.DeleteAll(typeof(Clientes));
            // First checks that the main menu opens the screen, then works with a separate
            // instance shown non-modally.
            OpensFromMain<ClientesABM>("btnClientes");
            using (ClientesABM f = Show(new ClientesABM()))
            {
                App.Click(f, "btnNuevo");
                Set(f, "txtCodigo", "P1"); Set(f, "txtApellido", "Pérez"); Set(f, "txtNombre", "Ana");
                Set(f, "txtCUIT", "20-1"); Set(f, "txtCUIL", "27-1");
                App.Click(f, "btnGuardar");
                // Read after Guardar, when CurrentDTO holds the saved client; the id is used to
                // check storage directly later.
                Guid perez = f.CurrentDTO.Id;
                App.Click(f, "btnNuevo");
                // Nuevo blanks the fields left over from the previous save.
                Assert.Equal("", Get(f, "txtApellido"));
                // With only a razón social filled, the row shows that text alone. The first client
                // shows as "Apellido, Nombre".
                Set(f, "txtCodigo", "S1"); Set(f, "txtRazonSocial", "ACME SA");
                App.Click(f, "btnGuardar");

                // Compared sorted, since the list order is not part of the check.
                Assert.Equal(new[] { "ACME SA", "Pérez, Ana" }, App.Rows(f).OrderBy(r => r));
                ListViewItem row = List(f).Items.Cast<ListViewItem>().Single(i => i.Text == "Pérez, Ana");
                // SubItems 1 and 2 carry CUIT and CUIL, in that order.
                Assert.Equal(new[] { "20-1", "27-1" }, new[] { row.SubItems[1].Text, row.SubItems[2].Text });

                Select(f, "Pérez, Ana");
                Assert.Equal("P1", Get(f, "txtCodigo"));

                App.Click(f, "btnModificar");
                Set(f, "txtNombre", "Eva");
                App.Click(f, "btnGuardar");
                Assert.Contains("Pérez, Eva", App.Rows(f));
                Assert.Equal("Eva", Stored<Clientes>(perez).Nombre);

                // Cancelar restores the stored values on screen and writes nothing.
                App.Click(f, "btnModificar");
                Set(f, "txtNombre", "dropped");
                App.Click(f, "btnCancelar");
                Assert.Equal("Eva", Get(f, "txtNombre"));
                Assert.Equal("Eva", Stored<Clientes>(perez).Nombre);

                // Eliminar acts on the selected client; afterwards the storage lookup gives null.
                App.Click(f, "btnEliminar");
                Assert.Equal(new[] { "ACME SA" }, App.Rows(f));
                Assert.Null(Stored<Clientes>(perez));
            }
            App.DeleteAll(typeof(Clientes));
        }

        [Fact]
        public void TipoAndCategoriaListTheirEntitiesAndTheCategoryScreenAddsOne()
        {
            App.DeleteAll(typeof(Clientes));
            // A unique description lets the new category be found by text among those already
            // stored.
            string category = App.Unique("Cat");
            using (ClientesABM f = Show(new ClientesABM()))
            {
                ComboBoxLabel tipo = App.Control<ComboBoxLabel>(f, "cmbClienteTipo");
                ComboBoxABM categoria = App.Control<ComboBoxABM>(f, "cmbClienteCategoria");
                App.Click(f, "btnNuevo");
                // Both combos list the description of every stored entity of their type. Orders
                // are compared sorted.
                Assert.Equal(All<ClienteTipos>(t => t.Descripcion), Items(tipo).OrderBy(t => t));
                // A new client starts with the persona física tipo selected.
                Assert.Equal(ClienteTipos.ID_PERSONAFISICA, tipo.SelectedID);
                Assert.Equal(All<ClienteCategorias>(c => c.Descripcion), Items(categoria).OrderBy(t => t));

                // The category combo's own button opens ClienteCategoriasABM modally. The handler
                // adds the category there and closes the screen.
                using (Dialogs dialogs = new Dialogs().Form<ClienteCategoriasABM>(c =>
                {
                    App.Click(c, "btnNuevo");
                    Set(c, "txtDescripcion", category);
                    App.Click(c, "btnGuardar");
                    c.Close();
                }))
                {
                    // ComboBoxABM carries exactly one Button.
                    categoria.Controls.OfType<Button>().Single().PerformClick();
                    Assert.True(dialogs.AllAnswered);
                }
                // The combo already offers the new category once the dialog closes.
                Assert.Contains(category, Items(categoria));

                Set(f, "txtCodigo", App.Unique("C"));
                tipo.SelectedID = ClienteTipos.ID_PERSONAJURIDICA;
                // The new category's id is looked up by its unique description.
                ClienteCategorias added = App.BLL(typeof(ClienteCategorias)).List().Cast<ClienteCategorias>().Single(c => c.Descripcion == category);
                categoria.SelectedID = added.Id;
                App.Click(f, "btnGuardar");
                Clientes stored = Stored<Clientes>(f.CurrentDTO.Id);
                Assert.Equal(ClienteTipos.ID_PERSONAJURIDICA, stored.ClienteTipo.Id);
                Assert.Equal(added.Id, stored.ClienteCategoria.Id);
                // Clients are removed first, then the category they referred to.
                App.DeleteAll(typeof(Clientes));
                App.BLL(typeof(ClienteCategorias)).Delete(added);
            }
        }

        [Fact]
        public void GuardarWithARequiredFieldEmptyListsItAndStoresNothing()
        {
            // The count is taken before the screen opens, so the final check shows Guardar stored
            // nothing.
            int count = App.BLL(typeof(Clientes)).ListCount();
            using (ClientesABM f = Show(new ClientesABM()))
            {
                App.Click(f, "btnNuevo");
                // Only Nombre is set, leaving Codigo empty; Codigo is the required field the
                // validation fact below reports.
                Set(f, "txtNombre", "Sin código");
                // Guardar raises ShowValidationErrors modally; ValidationErrors reads its list and
                // closes it with OK.
                Assert.Equal(new[] { "Codigo: Required" }, ValidationErrors(() => App.Click(f, "btnGuardar")));
                // The screen stays in edit mode with Guardar enabled, so the user can fill the
                // field and retry.
                Assert.True(App.Control<Button>(f, "btnGuardar").Enabled);
            }
            Assert.Equal(count, App.BLL(typeof(Clientes)).ListCount());
        }

        [Fact]
        public void ChildScreensListAndStoreTheSelectedClientsItemsOnly()
        {
            Clean();
            Clientes a = NewClient("A");
            a.ClienteCategoria = new ClienteCategorias { Descripcion = App.Unique("Cat") };
            // A's new category is stored through this persist of the client.
            Assert.True(App.BLL(typeof(Clientes)).Persist(a));
            Direcciones addressB = new Direcciones { Valor = "dir B" };
            addressB.Telefonos.Add(new Telefonos { Valor = "tel dir B" });
            // B owns one item of each kind, and its address has its own phone.
            Clientes b = NewClient("B", new Telefonos { Valor = "tel B" }, new EMails { Valor = "mail B" }, addressB);
            // This id is chosen as the Localidad of A's new address and is checked again after
            // storage.
            Guid rioCuarto = new Guid("7c2d3e42-0000-4000-8000-000000000002");
            // A separately loaded copy of A's category, renamed and saved below without the
            // screen.
            ClienteCategorias renamed = Stored<ClienteCategorias>(a.ClienteCategoria.Id);
            using (ClientesABM f = Show(new ClientesABM()))
            {
                // Child screens open only for a stored client; a child save keeps what another screen stored.
                Assert.False(App.Control<Button>(f, "btnTelefonos").Enabled);
                App.Click(f, "btnNuevo");
                Assert.False(App.Control<Button>(f, "btnDirecciones").Enabled);
                App.Click(f, "btnCancelar");
                // The rename happens after the screen loaded A, so the later check shows that the
                // child saves keep the new description rather than the one A was loaded with.
                renamed.Descripcion += " X";
                Assert.True(App.BLL(typeof(ClienteCategorias)).Persist(renamed));
                // Each tuple holds the screen type, the button on ClientesABM, the text field on
                // the child screen, and the value B's screen should list.
                foreach (var child in new[] { (typeof(TelefonosABM), "btnTelefonos", "txtTelefono", "tel B"), (typeof(EMailsABM), "btnEMails", "txtEMail", "mail B"), (typeof(DireccionesABM), "btnDirecciones", "txtDireccion", "dir B") })
                {
                    // A is selected before opening, so the child screen works on A's lists.
                    Select(f, "A, N");
                    using (Form screen = Opened(f, child.Item2, child.Item1))
                    {
                        // A has no items of any kind yet.
                        Assert.Empty(App.Rows(screen));
                        App.Click(screen, "btnNuevo");
                        Set(screen, child.Item3, "new " + child.Item2);
                        // Addresses also take a Localidad, chosen from a combo listing every
                        // stored one.
                        if (child.Item1 == typeof(DireccionesABM))
                        {
                            ComboBoxLabel localidad = App.Control<ComboBoxLabel>(screen, "cmbLocalidades");
                            Assert.Equal(All<Localidades>(l => l.Valor), Items(localidad).OrderBy(t => t));
                            localidad.SelectedID = rioCuarto;
                        }
                        App.Click(screen, "btnGuardar");
                        // The child screen lists only the item just saved.
                        Assert.Equal(new[] { "new " + child.Item2 }, App.Rows(screen));
                    }
                    // Reopened for B, the screen lists only B's own item, not A's new one.
                    Select(f, "B, N");
                    using (Form screen = Opened(f, child.Item2, child.Item1))
                        Assert.Equal(new[] { child.Item4 }, App.Rows(screen));
                }
                // Eliminar deletes the client's items with it and blanks the fields.
                App.Click(f, "btnEliminar");
                // Eliminar runs on B, the client selected last in the loop, and blanks the fields.
                Assert.Equal("", Get(f, "txtApellido"));
                // With no client loaded, the child buttons are disabled again.
                Assert.False(App.Control<Button>(f, "btnEMails").Enabled);
            }
            // One of each kind left means only A's items remain: B's items, including the phone of
            // B's address, went with B.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { typeof(Telefonos), typeof(EMails), typeof(Direcciones) }.Select(t => App.BLL(t).ListCount()));
            // The category description saved behind the screen survived the child saves.
            Assert.Equal(renamed.Descripcion, Stored<ClienteCategorias>(renamed.Id).Descripcion);
            App.BLL(typeof(ClienteCategorias)).Delete(renamed);
            Clientes storedA = Stored<Clientes>(a.Id);
            Assert.Equal("new btnTelefonos", storedA.Telefonos.Cast<Telefonos>().Single().Valor);
            Assert.Equal("new btnEMails", storedA.EMails.Cast<EMails>().Single().Valor);
            Direcciones address = storedA.Direcciones.Cast<Direcciones>().Single();
            Assert.Equal("new btnDirecciones", address.Valor);
            // The stored address keeps the Localidad chosen in the combo.
            Assert.Equal(rioCuarto, address.Localidad.Id);
            Clean();
        }

        [Fact]
        public void CategoriasAddsEditsAndDeletesCategories()
        {
            // Checks the main menu button first, then works with a separate instance.
            OpensFromMain<ClienteCategoriasABM>("btnClientesCategorias");
            string name = App.Unique("Cat"), renamed = App.Unique("Cat");
            using (ClienteCategoriasABM f = Show(new ClienteCategoriasABM()))
            {
                App.Click(f, "btnNuevo");
                Set(f, "txtDescripcion", name);
                // EsDefault is stored from the check box and read back from storage below.
                App.Control<CheckBox>(f, "chkEsDefault").Checked = true;
                App.Click(f, "btnGuardar");
                Guid id = f.CurrentDTO.Id;
                Assert.Contains(name, App.Rows(f));
                Assert.True(Stored<ClienteCategorias>(id).EsDefault);

                App.Click(f, "btnModificar");
                Set(f, "txtDescripcion", renamed);
                App.Control<CheckBox>(f, "chkEsDefault").Checked = false;
                App.Click(f, "btnGuardar");
                Assert.Contains(renamed, App.Rows(f));
                Assert.Equal(renamed, Stored<ClienteCategorias>(id).Descripcion);
                Assert.False(Stored<ClienteCategorias>(id).EsDefault);

                // Eliminar removes the category from the list and from storage.
                App.Click(f, "btnEliminar");
                Assert.DoesNotContain(renamed, App.Rows(f));
                Assert.Null(Stored<ClienteCategorias>(id));
            }
        }

        [Fact]
        public void ClientesFullStartsAfterALoginAndShowsTheClientsAddresses()
        {
            Clean();
            // One client with two addresses, which the full screen lists in lvwDirecciones.
            NewClient("Dir", new Direcciones { Valor = "Calle 1" }, new Direcciones { Valor = "Calle 2" });
            ClientesABMFull full = null;
            // The FormLogin answered here is raised while StartForm runs; the handler logs in as
            // admin and clicks btnLogin.
            using (new Dialogs().Form<TestUI.Main.Auth.Login.FormLogin>(f =>
            {
                Set(f, "txtUserName", "admin"); Set(f, "txtPassword", "admin");
                App.Click(f, "btnLogin");
            }))
                full = (ClientesABMFull)typeof(Program).GetMethod("StartForm", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "clientesfull" });
            // The full screen is shown only after the login scope is disposed.
            using (ClientesABMFull f = Show(full))
            {
                Assert.Equal(All<Localidades>(l => l.Valor), Items(App.Control<ComboBoxLabel>(f, "cmbDireccionesLocalidades")).OrderBy(t => t));
                Select(f, "Dir, N");
                // Selecting the client fills lvwDirecciones with its two addresses.
                Assert.Equal(new[] { "Calle 1", "Calle 2" }, App.Control<ListView>(f, "lvwDirecciones").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s));

                App.Click(f, "btnNuevo");
                Set(f, "txtCodigo", "F1"); Set(f, "txtRazonSocial", "Full SA");
                App.Click(f, "btnGuardar");
                Assert.Contains("Full SA", App.Rows(f));
                // The newly saved client has no addresses, so the address list empties.
                Assert.Empty(App.Control<ListView>(f, "lvwDirecciones").Items);
                Assert.Equal("F1", Stored<Clientes>(f.CurrentDTO.Id).Codigo);
                App.Click(f, "btnEliminar");
                Assert.DoesNotContain("Full SA", App.Rows(f));
                Select(f, "Dir, N");
                // Deleting the second client, too, leaves the address list empty.
                App.Click(f, "btnEliminar");
                Assert.Empty(App.Control<ListView>(f, "lvwDirecciones").Items);
            }
            Clean();
        }

        /// <summary>
        /// Throws from SaveIntoDTO while Fail is true, so Guardar meets an error that is not a
        /// validation failure. Clearing Fail lets the same screen save normally.
        /// </summary>
        private class FailingCategoriasABM : ClienteCategoriasABM
        {
            public bool Fail = true;

            protected override void SaveIntoDTO(IPersistent dto)
            {
                if (Fail)
                    throw new InvalidOperationException("algo inesperado");
                base.SaveIntoDTO(dto);
            }
        }

        [Fact]
        public void AnUnexpectedErrorIsShownWithTheScreenTitleAndTheScreenStaysUsable()
        {
            string name = App.Unique("Cat");
            using (FailingCategoriasABM f = Show(new FailingCategoriasABM()))
            {
                // The title is set so the message box caption can be matched against it.
                f.Text = "Categorías";
                App.Click(f, "btnNuevo");
                Set(f, "txtDescripcion", name);
                // Message reads the caption and text of the box that Guardar raises, then closes
                // it.
                Assert.Equal(new[] { "Categorías", "algo inesperado" }, Message(() => App.Click(f, "btnGuardar")));
                Assert.DoesNotContain(name, All<ClienteCategorias>(c => c.Descripcion));

                // The same screen, still holding the typed name, saves once the override stops
                // throwing.
                f.Fail = false;
                App.Click(f, "btnGuardar");
                Assert.Contains(name, App.Rows(f));
                // Removes the category this fact added.
                App.Click(f, "btnEliminar");
            }
        }

        [Fact]
        public void ControlManagerShowsAndStoresTextChecksAndChosenEntities()
        {
            TextBoxLabel codigo = new TextBoxLabel(), nombre = new TextBoxLabel();
            ComboBoxLabel tipo = new ComboBoxLabel { DropDownStyle = ComboBoxStyle.DropDownList };
            // The third argument marks Física as the default item, the one Clear returns to below.
            tipo.AddItem(ClienteTipos.ID_PERSONAFISICA, "Física", true);
            tipo.AddItem(ClienteTipos.ID_PERSONAJURIDICA, "Jurídica", false);
            // Each Add binds a property's metadata to a control; Load, Save and Clear then act on
            // every binding.
            ControlManager clients = new ControlManager();
            clients.Add(Clientes.GetMetadata().Codigo, codigo);
            clients.Add(Clientes.GetMetadata().Nombre, nombre);
            clients.Add(Clientes.GetMetadata().ClienteTipo, tipo);

            // Nombre is not set in the DTO, so its box loads as empty text.
            clients.LoadFromDTO(new Clientes { Codigo = "C1", ClienteTipo = new ClienteTipos { Id = ClienteTipos.ID_PERSONAJURIDICA } });
            Assert.Equal(new[] { "C1", "" }, new[] { codigo.Text, nombre.Text });
            Assert.Equal(ClienteTipos.ID_PERSONAJURIDICA, tipo.SelectedID);

            // Empty text is null; the chosen id is the stored entity; an id no item has is none.
            Clientes saved = new Clientes { Nombre = "old" };
            tipo.SelectedID = ClienteTipos.ID_PERSONAFISICA;
            // Nombre's box is empty, so "old" is overwritten with null.
            clients.SaveIntoDTO(saved);
            Assert.Equal("C1", saved.Codigo);
            Assert.Null(saved.Nombre);
            // The saved tipo carries its stored description, not only the chosen id.
            Assert.Equal("Persona Física", saved.ClienteTipo.Descripcion);
            tipo.SelectedID = Guid.NewGuid();
            clients.SaveIntoDTO(saved);
            Assert.Null(saved.ClienteTipo);

            // Clear: no text, the default item.
            tipo.SelectedID = ClienteTipos.ID_PERSONAJURIDICA;
            clients.Clear();
            Assert.Equal("", codigo.Text);
            Assert.Equal(ClienteTipos.ID_PERSONAFISICA, tipo.SelectedID);

            // The framework's CheckBox, through the alias at the top.
            CheckBox esDefault = new CheckBox();
            ControlManager categories = new ControlManager();
            categories.Add(ClienteCategorias.GetMetadata().EsDefault, esDefault);
            categories.LoadFromDTO(new ClienteCategorias { EsDefault = true });
            Assert.True(esDefault.Checked);
            ClienteCategorias category = new ClienteCategorias { EsDefault = true };
            esDefault.Checked = false;
            // An unchecked box writes false over the DTO's true.
            categories.SaveIntoDTO(category);
            Assert.False(category.EsDefault);
            esDefault.Checked = true;
            // Clear unchecks the box, whatever it held.
            categories.Clear();
            Assert.False(esDefault.Checked);

            // Binding Descripcion to a Label is refused with InvalidParameterException.
            Assert.Throws<InvalidParameterException>(() => categories.Add(ClienteCategorias.GetMetadata().Descripcion, new Label()));
        }

        /// <summary>
        /// Formats each violation as "PropName: cause", so tests compare plain strings.
        /// </summary>
        private static string[] Broken(IEntity entity, params IDTOPropertyMetadata[] metadata) =>
            DTOPropertyMetadataValidations.Validate(entity, metadata).Select(v => v.PropertyMetadata.PropName + ": " + v.InvalidationCause).ToArray();

        [Fact]
        public void ValidationFlagsEveryRequiredFieldThatIsNullOrBlank()
        {
            Clientes.ClientesMetadata c = Clientes.GetMetadata();
            // A whitespace-only Codigo counts as missing. The other fields passed are not flagged,
            // so only Codigo is listed.
            Assert.Equal(new[] { "Codigo: Required" }, Broken(new Clientes { Codigo = "  " }, c.Codigo, c.Nombre, c.ClienteTipo, c.ClienteCategoria));
            Assert.Empty(Broken(new Clientes { Codigo = "X" }, c.Codigo, c.Nombre, c.ClienteTipo));
            Assert.Equal(new[] { "Descripcion: Required" }, Broken(new ClienteCategorias(), ClienteCategorias.GetMetadata().Descripcion, ClienteCategorias.GetMetadata().EsDefault));
            // An empty Valor is flagged, while Localidad is not.
            Assert.Equal(new[] { "Valor: Required" }, Broken(new Direcciones { Valor = "" }, Direcciones.GetMetadata().Valor, Direcciones.GetMetadata().Localidad));
            Assert.Equal(new[] { "Valor: Required" }, Broken(new Telefonos(), Telefonos.GetMetadata().Valor));
            Assert.Equal(new[] { "Valor: Required" }, Broken(new EMails(), EMails.GetMetadata().Valor));

            using (ShowValidationErrors dialog = new ShowValidationErrors())
            {
                // ShowErrors refuses null, and also a new, empty validation set.
                Assert.Throws<InvalidNullParameterException>(() => dialog.ShowErrors(null));
                Assert.Throws<InvalidParameterException>(() => dialog.ShowErrors(new DTOPropertyMetadataValidations()));
            }
        }

        [Fact]
        public void ChildScreenKeepsTheParentListInStepWithWhatIsStored()
        {
            Clean();
            Clientes client = NewClient("T", new Telefonos { Valor = "111" });
            // Given the client object itself, the screen works on that object's Telefonos list, so
            // the list can be checked right after each click.
            using (TelefonosABM f = Show(new TelefonosABM(client, null)))
            {
                // Cancel puts the stored item back in the parent's list, after a refused Guardar too.
                Select(f, "111");
                App.Click(f, "btnModificar");
                Set(f, "txtTelefono", "");
                // The blanked value is refused, and the screen stays in edit mode, so Cancelar is
                // still available.
                Assert.Equal(new[] { "Valor: Required" }, ValidationErrors(() => App.Click(f, "btnGuardar")));
                App.Click(f, "btnCancelar");
                Assert.Equal("111", client.Telefonos.Cast<Telefonos>().Single().Valor);
                Assert.Equal(new[] { "111" }, App.Rows(f));

                Select(f, "111");
                // Eliminar removes the phone from the in-memory parent and from the stored client.
                App.Click(f, "btnEliminar");
                Assert.Empty(client.Telefonos);
                Assert.Empty(Stored<Clientes>(client.Id).Telefonos);
            }

            // A new item the licence refuses leaves the parent's list and the screen editing.
            Clientes full = NewClient("D", Enumerable.Range(0, 10).Select(i => (IPersistent)new Direcciones { Valor = "d" + i }).ToArray());
            using (DireccionesABM f = Show(new DireccionesABM(full, null)))
            {
                App.Click(f, "btnNuevo");
                Set(f, "txtDireccion", "d10");
                // Index 1 is the message text; the caption is not checked here.
                Assert.Equal("La versión DEMO no permite más entidades de este tipo", Message(() => App.Click(f, "btnGuardar"))[1]);
                // The refused address is not left in full.Direcciones.
                Assert.Equal(10, full.Direcciones.Count);
                Assert.True(App.Control<Button>(f, "btnGuardar").Enabled);
            }
            // Storage still holds only those ten, since Clean ran first.
            Assert.Equal(10, App.BLL(typeof(Direcciones)).ListCount());

            // A parent with no list of the screen's type is an error of the screen.
            using (EMailsABM f = new EMailsABM(new Localidades(), null))
                Assert.Equal("Invalid parameter: parentDTO", Message(() => Show(f))[1]);
            Clean();
        }

        /// <summary>
        /// Configures the SubForm in OnInitializeSubForm: it edits Telefonos entities held in the
        /// static Cliente's Telefonos list.
        /// </summary>
        private class TelefonosSubForm : SubForm
        {
            /// <summary>
            /// Static, so the test can read the parent's list after the form is disposed.
            /// </summary>
            public static readonly Clientes Cliente = new Clientes();

            protected override void OnInitializeSubForm(EventInitializeSubFormArgs e)
            {
                e.dtoType = typeof(Telefonos);
                e.parentEntity = Cliente;
                e.propertyMetadata = new DTOPropertyMetadata(typeof(Clientes), "Telefonos", false);
            }
        }

        /// <summary>
        /// Leaves OnInitializeSubForm alone, so no dto type is set and construction throws.
        /// </summary>
        private class UntypedSubForm : SubForm
        {
        }

        [Fact]
        public void SubFormOKAddsToTheParentsListAndBuildingThrowsWithoutADtoType()
        {
            using (TelefonosSubForm form = new TelefonosSubForm())
            {
                // OK keeps the new entity in the parent's list; a second OK updates that same entity.
                form.ControlManager.Add(new DTOPropertyMetadata(typeof(Telefonos), "Valor", false), new TextBoxLabel { Text = "555" });
                // Two OKs in a row; the Single below shows the second one updated the first entity
                // instead of adding another.
                App.Click(form, "btnOK");
                App.Click(form, "btnOK");
                Assert.Equal("555", ((Telefonos)TelefonosSubForm.Cliente.Telefonos.Cast<object>().Single()).Valor);
            }
            // Building a SubForm without a dto type throws InvalidReturnedValueException.
            Assert.Throws<InvalidReturnedValueException>(() => new UntypedSubForm());
        }

    }
}
