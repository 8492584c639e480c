/*
 * A row control for a repeater that shows one client as three labels: code, name and tax id. Rows
 * are coloured alternately, and a context menu offers new, edit and delete. DrawEntity fills the
 * labels according to the client type and clears them for anything else. The menu handlers open
 * ClientesABM with the repeater's observer, or delete through the BLL associated with the entity
 * type and then tell the repeater to drop the row.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using JA.Framework.BLL;
using JA.Framework.DTO;
using JA.Framework.UIControls;
using JA.Framework.Resources.Exceptions;

using TestUI.BLL;
using TestUI.DTO;
using TestUI.Main.ABM;
#endregion
namespace TestUI.Main.RepeaterControl
{
    public class CtrlCliente : RepeaterControlBase
    {
        #region Campos comunes para todos los repeater controls
        private System.Windows.Forms.Label lblRef;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblCuitCuil;
        private System.Windows.Forms.ContextMenuStrip clienteMenu;
        private System.Windows.Forms.ToolStripMenuItem nuevoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modificarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eliminarToolStripMenuItem;
        private IContainer components;

        /// <summary>
        /// The context menu is created inside components, so disposing the container also releases
        /// the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblRef = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblCuitCuil = new System.Windows.Forms.Label();
            this.clienteMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nuevoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modificarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clienteMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRef
            // 
            this.lblRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRef.ForeColor = System.Drawing.Color.Red;
            this.lblRef.Location = new System.Drawing.Point(4, 4);
            this.lblRef.Name = "lblRef";
            this.lblRef.Size = new System.Drawing.Size(85, 13);
            this.lblRef.TabIndex = 0;
            this.lblRef.Text = "<ref>";
            this.lblRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblName.Location = new System.Drawing.Point(4, 24);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(366, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "<name>";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCuitCuil
            // 
            this.lblCuitCuil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCuitCuil.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCuitCuil.ForeColor = System.Drawing.Color.Blue;
            this.lblCuitCuil.Location = new System.Drawing.Point(210, 4);
            this.lblCuitCuil.Name = "lblCuitCuil";
            this.lblCuitCuil.Size = new System.Drawing.Size(160, 13);
            this.lblCuitCuil.TabIndex = 2;
            this.lblCuitCuil.Text = "<cuit-cuil>";
            this.lblCuitCuil.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clienteMenu
            // 
            this.clienteMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuevoToolStripMenuItem,
            this.modificarToolStripMenuItem,
            this.eliminarToolStripMenuItem});
            this.clienteMenu.Name = "contextMenuStrip1";
            this.clienteMenu.Size = new System.Drawing.Size(129, 70);
            // 
            // nuevoToolStripMenuItem
            // 
            this.nuevoToolStripMenuItem.Name = "nuevoToolStripMenuItem";
            this.nuevoToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.nuevoToolStripMenuItem.Text = "Nuevo";
            this.nuevoToolStripMenuItem.Click += new System.EventHandler(this.nuevoToolStripMenuItem_Click);
            // 
            // modificarToolStripMenuItem
            // 
            this.modificarToolStripMenuItem.Name = "modificarToolStripMenuItem";
            this.modificarToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.modificarToolStripMenuItem.Text = "Modificar";
            this.modificarToolStripMenuItem.Click += new System.EventHandler(this.modificarToolStripMenuItem_Click);
            // 
            // eliminarToolStripMenuItem
            // 
            this.eliminarToolStripMenuItem.Name = "eliminarToolStripMenuItem";
            this.eliminarToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.eliminarToolStripMenuItem.Text = "Eliminar";
            this.eliminarToolStripMenuItem.Click += new System.EventHandler(this.eliminarToolStripMenuItem_Click);
            // 
            // CtrlCliente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.clienteMenu;
            this.Controls.Add(this.lblCuitCuil);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblRef);
            this.MinimumSize = new System.Drawing.Size(374, 42);
            this.Name = "CtrlCliente";
            this.RowColorEven = System.Drawing.Color.PowderBlue;
            this.RowColorOdd = System.Drawing.Color.LightSteelBlue;
            this.Size = new System.Drawing.Size(374, 42);
            this.clienteMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion 

        #region Métodos específicos de cada repeater control

        public CtrlCliente()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base drawing runs first, then this override fills or clears the labels.
        /// </summary>
        protected override void DrawEntity()
        {
            base.DrawEntity();

            // A null entity, or one that is not a Clientes, leaves the row blank.
            if (Entity == null)
                ClearEntity();
            else
            {
                Clientes cliente = Entity as Clientes;
                if (cliente == null)
                    ClearEntity();
                else{
                    // For a natural person the name is "Apellido, Nombre", so "A" and "B" give "A,
                    // B". The tax id prefers CUIL, falls back to CUIT, and shows "<no disponible>"
                    // when both are null or empty.
                    if (cliente.ClienteTipo.Id == ClienteTipos.ID_PERSONAFISICA)
                    {
                        lblRef.Text = cliente.Codigo;
                        lblName.Text = string.Format("{0}, {1}", cliente.Apellido, cliente.Nombre);
                        if (cliente.CUIL != null && cliente.CUIL.Length > 0)
                            lblCuitCuil.Text = cliente.CUIL;
                        else if (cliente.CUIT != null && cliente.CUIT.Length > 0)
                            lblCuitCuil.Text = cliente.CUIT;
                        else
                            lblCuitCuil.Text = "<no disponible>";
                    }
                    else if (cliente.ClienteTipo.Id == ClienteTipos.ID_PERSONAJURIDICA)
                    {
                        lblRef.Text = cliente.Codigo;
                        lblName.Text = cliente.RazonSocial;
                        // A legal entity shows RazonSocial and CUIT with no fallback, so a null
                        // CUIT leaves the label blank.
                        lblCuitCuil.Text = cliente.CUIT;
                    }
                    else
                        ClearEntity();
                }
            }
        }

        protected override void ClearEntity()
        {
            base.ClearEntity();
            // Runs after the base clear, and blanks all three labels.
            lblRef.Text = String.Empty;
            lblName.Text = String.Empty;
            lblCuitCuil.Text = String.Empty;
        }
        #endregion

        #region Métodos de los event handlers
        /// <summary>
        /// A null form throws. Show is non-modal, so the call returns while the form stays open.
        /// </summary>
        protected void ShowForm(Form form)
        {
            if (form == null)
                throw new InvalidNullParameterException("form");

            form.Show();
        }

        private void nuevoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens an empty client form tied to the repeater's observer.
            ClientesABM frmClientes = new ClientesABM(this.Repeater.Observer);
            ShowForm(frmClientes);
        }

        private void modificarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientesABM frmClientes = new ClientesABM(this.Repeater.Observer);
            ShowForm(frmClientes);
            // The form is shown first, and then the row's entity is selected in it.
            frmClientes.SelectDTO(Entity as IPersistent);
        }

        private void eliminarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IPersistent myDTO = Entity as IPersistent;
            // A row with no persistent entity ignores the command.
            if (myDTO == null)
                return;
            
            IBLLPersistent myBLL = BLLFactory.Instance.GetAssociated(Entity.GetType()) as IBLLPersistent;
            if (myBLL == null)
                return;//muy improbable de suceder

            myBLL.Delete(myDTO);
            // The repeater is told to remove the row only after Delete returns. If Delete throws,
            // the row is kept.
            Repeater.Refresh(myDTO, EnumRepeaterAction.Delete);
        }
        #endregion

    }//end class CtrlCliente
}//end namespace
