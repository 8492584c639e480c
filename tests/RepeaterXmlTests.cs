/*
 * Drives the Repeater control, the XML serializer and graph persistence. The repeater tests store
 * clients, open a form holding a Repeater, and read the labels, colours and context menus of its
 * CtrlCliente rows. The serializer test needs no app and round-trips an in-memory graph, and the
 * last test persists a client graph twice through BLLPersistent.AnalizeAndPersistDTO and checks
 * what the store keeps. Most tests clear clients first so that counts and single-row lookups hold.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using JA.Framework.BLL;
using JA.Framework.Controller;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIControls;
using JA.Framework.UIControls.RepeaterGrid;
using TestUI.DTO;
using TestUI.Main;
using TestUI.Main.ABM;
using TestUI.Main.RepeaterControl;
using Xunit;

namespace TestUI.Tests
{
    public class RepeaterXmlTests
    {
        /// <summary>
        /// The client type is loaded from the store by id, so each client refers to a stored type
        /// rather than a new one.
        /// </summary>
        private static Clientes NewCliente(string codigo, Guid tipo, string cuit, string cuil)
        {
            return new Clientes
            {
                Codigo = codigo, Nombre = "Ana", Apellido = "Paz", RazonSocial = "Paz SA", CUIT = cuit, CUIL = cuil,
                ClienteTipo = (ClienteTipos)App.BLL(typeof(ClienteTipos)).GetDTO(tipo)
            };
        }

        private static string[] Labels(Control row)
        {
            // Label texts in order: reference, name, then the CUIT/CUIL field.
            return new[] { "lblRef", "lblName", "lblCuitCuil" }.Select(n => App.Control<Label>(row, n).Text).ToArray();
        }

        [Fact]
        public void TestScreenShowsTheXmlReadsItBackAndStoresTheGraph()
        {
            App.Start();
            // Clients and addresses are cleared so that the client stored by the Test form is the
            // only one.
            App.DeleteAll(typeof(Clientes));
            App.DeleteAll(typeof(Direcciones));
            using (Test test = new Test())
            using (Dialogs dialogs = new Dialogs().MessageBox(DialogResult.OK))
            {
                test.Show();
                // Showing the Test form raises one message and fills txt with XML whose root
                // element names the Clientes type.
                Assert.Equal(new[] { "OK!!" }, dialogs.Messages);
                Assert.StartsWith("<testui type=\"TestUI.DTO.Clientes, TestUI.DTO\"", App.Control<TextBox>(test, "txt").Text);
            }

            // The stored client keeps its whole graph: type, address, phone, and locality through
            // province to country.
            Clientes stored = App.BLL(typeof(Clientes)).List().Cast<Clientes>().Single();
            Assert.Equal("Quaridor", stored.Apellido);
            Assert.Equal("superclient", stored.ClienteTipo.Descripcion);
            Direcciones direccion = (Direcciones)stored.Direcciones[0];
            Assert.Equal("15-0000-0000", ((Telefonos)direccion.Telefonos[0]).Valor);
            Assert.Equal("myPais", direccion.Localidad.Provincia.Pais.Valor);
        }

        [Fact]
        public void RepeaterShowsOneColouredRowPerClientByItsType()
        {
            App.Start();
            App.DeleteAll(typeof(Clientes));
            // A client type that is never stored, so it matches neither known type.
            ClienteTipos otro = new ClienteTipos { Descripcion = "Otro" };
            Clientes[] clientes =
            {
                NewCliente("F1", ClienteTipos.ID_PERSONAFISICA, "20-1", "27-1"),
                NewCliente("F2", ClienteTipos.ID_PERSONAFISICA, "20-2", null),
                NewCliente("F3", ClienteTipos.ID_PERSONAFISICA, null, ""),
                NewCliente("J1", ClienteTipos.ID_PERSONAJURIDICA, "30-1", "27-9"),
                new Clientes { Codigo = "X1", ClienteTipo = otro }
            };
            foreach (Clientes cliente in clientes)
                Assert.True(App.BLL(typeof(Clientes)).Persist(cliente));

            App.LogIn("admin", "admin");
            using (FormTestRepeaterControl form = new FormTestRepeaterControl())
            {
                form.Show();
                CtrlCliente[] rows = App.Control<Repeater>(form, "repeater1").Controls.OfType<CtrlCliente>().ToArray();
                Assert.Equal(5, rows.Length);
                // A física row shows "Apellido, Nombre" and prefers CUIL: F1 shows 27-1, F2
                // without a CUIL falls back to its CUIT 20-2, and F3 with neither shows the
                // placeholder. The jurídica J1 shows RazonSocial and its CUIT 30-1 despite having
                // a CUIL, and X1 shows blanks.
                Assert.Equal(new[] { "F1", "Paz, Ana", "27-1" }, Labels(rows.Single(r => ((Clientes)r.Entity).Codigo == "F1")));
                Assert.Equal("20-2", Labels(rows.Single(r => ((Clientes)r.Entity).Codigo == "F2"))[2]);
                Assert.Equal("<no disponible>", Labels(rows.Single(r => ((Clientes)r.Entity).Codigo == "F3"))[2]);
                Assert.Equal(new[] { "J1", "Paz SA", "30-1" }, Labels(rows.Single(r => ((Clientes)r.Entity).Codigo == "J1")));
                Assert.Equal(new[] { "", "", "" }, Labels(rows.Single(r => ((Clientes)r.Entity).Codigo == "X1")));
                // Backgrounds alternate by position: index 0 uses RowColorEven, index 1
                // RowColorOdd, and so on.
                for (int i = 0; i < rows.Length; i++)
                    Assert.Equal(i % 2 == 0 ? rows[i].RowColorEven : rows[i].RowColorOdd, rows[i].BackColor);
            }
            GlobalController.Instance.LoginController.LogOut();
        }

        [Fact]
        public void RepeaterMenuAddsChangesAndDeletesClients()
        {
            App.Start();
            App.DeleteAll(typeof(Clientes));
            App.BLL(typeof(Clientes)).Persist(NewCliente("M1", ClienteTipos.ID_PERSONAFISICA, "20-1", null));
            App.LogIn("admin", "admin");
            using (FormTestRepeaterControl form = new FormTestRepeaterControl())
            {
                form.Show();
                Repeater repeater = App.Control<Repeater>(form, "repeater1");
                CtrlCliente row = repeater.Controls.OfType<CtrlCliente>().Single();

                // Menu item 0 opens a ClientesABM; Last takes the most recently opened one. Saving
                // M2 there makes the repeater show it.
                row.ContextMenuStrip.Items[0].PerformClick();
                using (ClientesABM abm = Application.OpenForms.OfType<ClientesABM>().Last())
                {
                    App.Click(abm, "btnNuevo");
                    App.Control<Control>(abm, "txtCodigo").Text = "M2";
                    App.Click(abm, "btnGuardar");
                }
                Assert.Equal(new[] { "M1", "M2" }, repeater.Controls.OfType<CtrlCliente>().Select(r => ((Clientes)r.Entity).Codigo).OrderBy(c => c));

                // Menu item 1 opens the screen with the row's client already selected and loaded.
                row.ContextMenuStrip.Items[1].PerformClick();
                using (ClientesABM abm = Application.OpenForms.OfType<ClientesABM>().Last())
                {
                    Assert.Equal("M1", ((Clientes)App.Control<ListView>(abm, "lvwData").SelectedItems.Cast<ListViewItem>().Single().Tag).Codigo);
                    Assert.Equal("M1", App.Control<Control>(abm, "txtCodigo").Text);
                    App.Click(abm, "btnModificar");
                    App.Control<Control>(abm, "txtCUIL").Text = "27-5";
                    App.Click(abm, "btnGuardar");
                }
                // After M1 gets a CUIL, its row shows the CUIL instead of the CUIT.
                Assert.Equal("27-5", Labels(row)[2]);

                // Menu item 2 deletes the client, removing both its row and the stored entity.
                row.ContextMenuStrip.Items[2].PerformClick();
                Assert.Equal(new[] { "M2" }, repeater.Controls.OfType<CtrlCliente>().Select(r => ((Clientes)r.Entity).Codigo));
                Assert.Null(App.BLL(typeof(Clientes)).GetDTO(row.Entity.Id));
            }
            GlobalController.Instance.LoginController.LogOut();
        }

        [Fact]
        public void DireccionesAreShownInTheGridRow()
        {
            App.Start();
            // The store is not cleared here, so the unique value and the Id lookup find this
            // address among any others.
            Direcciones direccion = new Direcciones { Valor = "Grilla " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            Assert.True(App.BLL(typeof(Direcciones)).Persist(direccion));
            using (Form form = new Form())
            {
                Repeater repeater = new Repeater();
                form.Controls.Add(repeater);
                form.Show();
                repeater.ListDTOItems(typeof(Direcciones));
                // Addresses are shown as grid rows, each holding a DataGridView whose Valor column
                // shows the address.
                RepeaterControlGrid row = repeater.Controls.OfType<RepeaterControlGrid>().Single(r => r.Entity.Id == direccion.Id);
                DataGridView grid = row.Controls.OfType<DataGridView>().Single();
                Assert.Equal(direccion.Valor, grid.Rows[0].Cells["Valor"].Value);
            }
        }

        [Fact]
        public void SerializerKeepsValuesReferencesListsAndSharedEntities()
        {
            // One locality is shared by both addresses so the test can check how shared references
            // are kept.
            Localidades shared = new Localidades { Valor = "L", Provincia = new Provincias { Valor = "P" } };
            Clientes cliente = new Clientes { Codigo = "S1", ClienteTipo = new ClienteTipos { Descripcion = "T", EsDefault = true } };
            cliente.Direcciones.Add(new Direcciones { Valor = "D1", Localidad = shared });
            cliente.Direcciones.Add(new Direcciones { Valor = "D2", Localidad = shared });

            XmlElement xml = new JA.Framework.Xml.XmlSerializer("testui").Serialize(cliente);
            // The shared locality is written once in full, and its second occurrence becomes a
            // single node marked ref='true'.
            Assert.Equal(1, xml.SelectNodes("//*[@ref='true']").Count);

            Clientes read = (Clientes)new JA.Framework.Xml.XmlSerializer("testui").Deserialize(xml);
            Assert.Equal(cliente.Id, read.Id);
            // A property never set comes back null.
            Assert.Null(read.Nombre);
            Assert.True(read.ClienteTipo.EsDefault);
            Direcciones d1 = (Direcciones)read.Direcciones[0], d2 = (Direcciones)read.Direcciones[1];
            Assert.Equal(new[] { "D1", "D2" }, new[] { d1.Valor, d2.Valor });
            // The reference is restored as the same object for both addresses.
            Assert.Same(d1.Localidad, d2.Localidad);
            Assert.Equal("P", d1.Localidad.Provincia.Valor);

            // A serializer built with another root name refuses this XML.
            Assert.Throws<InvalidParameterException>(() => new JA.Framework.Xml.XmlSerializer("other").Deserialize(xml));
        }

        [Fact]
        public void AnalizeAndPersistStoresNewGraphsAndUpdatesStoredOnes()
        {
            App.Start();
            App.DeleteAll(typeof(Clientes));
            App.DeleteAll(typeof(Direcciones));
            Clientes cliente = new Clientes { Codigo = "G1" };
            cliente.Direcciones.Add(new Direcciones { Valor = "D1", Localidad = new Localidades { Valor = "L1" } });
            cliente.Direcciones.Add(new Direcciones { Valor = "D2" });
            // A new client, its two addresses and the new locality are stored in one call.
            Assert.True(BLLPersistent.AnalizeAndPersistDTO(cliente));

            Clientes stored = (Clientes)App.BLL(typeof(Clientes)).GetDTO(cliente.Id);
            ((Direcciones)stored.Direcciones[0]).Valor = "D1b";
            ((Direcciones)stored.Direcciones[0]).Localidad.Valor = "L1b";
            // The second address is removed from the stored graph, and the client and first
            // address are edited.
            stored.Direcciones.RemoveAt(1);
            stored.Nombre = "N";
            Assert.True(BLLPersistent.AnalizeAndPersistDTO(stored));

            // Owned addresses are updated and the one taken out is deleted; the stored locality it
            // refers to is not overwritten.
            Clientes again = (Clientes)App.BLL(typeof(Clientes)).GetDTO(cliente.Id);
            Assert.Equal("N", again.Nombre);
            Direcciones kept = again.Direcciones.Cast<Direcciones>().Single();
            Assert.Equal(new[] { "D1b", "L1" }, new[] { kept.Valor, kept.Localidad.Valor });
            // The removed address is deleted from the store, so one address and one client remain.
            Assert.Equal(1, App.BLL(typeof(Direcciones)).ListCount());
            Assert.Equal(1, App.BLL(typeof(Clientes)).ListCount());
            // With the second argument true, a missing id throws EntityNotFoundException.
            Assert.Throws<EntityNotFoundException>(() => App.BLL(typeof(Clientes)).GetDTO(Guid.NewGuid(), true));
        }
    }
}
