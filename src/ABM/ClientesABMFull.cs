/*
 * Client maintenance form built on BaseABM. It binds client metadata fields to input controls,
 * fills the type, category and locality selectors, and shows each client in the master list by
 * business name or by "surname, first name". When a client is loaded, its addresses are listed in
 * a list view inside the addresses group. Nested types supply the fill rules for the selectors and
 * a controller that creates new instances of this form.
 */
using System;
using System.Collections.Generic;
using TestUI.DTO;
using JA.Framework.BLL;
using JA.Framework.UIHelpers;
using System.Windows.Forms;
using JA.Framework.UIControls;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.DTO;
using TestUI.Main.Base;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIHelpers.Support;
using JA.Framework.UI.Resources;
using TestUI.Main.ABM;

namespace TestUI.Main.ABM {
    public class ClientesABMFull : BaseABM {

        /// <summary>
        /// Separate control manager for address fields; it is kept apart from the client
        /// ControlManager so the address editor is not bound to client metadata.
        /// </summary>
        ControlManager _direccionControlManager = new ControlManager();
        TextBoxLabel txtNombre;
        TextBoxLabel txtApellido;
        TextBoxLabel txtCUIL;
        TextBoxLabel txtCUIT;
        TextBoxLabel txtRazonSocial;
        ComboBoxLabel cmbClienteTipo;
        ColumnHeader lvwDataCol1;
        ColumnHeader lvwDataCol2;
        ColumnHeader lvwDataCol3;
        ComboBoxABM cmbClienteCategoria;
        TextBoxLabel txtCodigo;
        GroupBox gbDirecciones;
        ListView lvwDirecciones;
        ColumnHeader lvwDireccionesColDireccion;
        TextBoxLabel txtDireccionesDireccion;
        Button btnDireccionesCancel;
        Button btnDireccionesOK;
        ComboBoxLabel cmbDireccionesLocalidades;
        private System.ComponentModel.IContainer components = null;

        public ClientesABMFull() {
            InitializeComponent();
        }


        /// <summary>
        /// Passes the observer to BaseABM; the parameterless constructor creates the form with
        /// none.
        /// </summary>
        public ClientesABMFull(IObserver observer)
            : base(observer) {
            InitializeComponent();
        }

        protected override IBLLPersistent GetBLL() {
            return BLLFactory.Instance.GetAssociated(typeof(Clientes)) as IBLLPersistent;
        }

        protected override void InitializeControlControllers() {
            base.InitializeControlControllers();

            // Each Add pairs a metadata field with the control that edits it. A control with no
            // entry here is not bound to the entity.
            Clientes.ClientesMetadata entMD = Clientes.GetMetadata();
            ControlManager.Add(entMD.Codigo, txtCodigo);
            ControlManager.Add(entMD.Nombre, txtNombre);
            ControlManager.Add(entMD.Apellido, txtApellido);
            ControlManager.Add(entMD.RazonSocial, txtRazonSocial);
            ControlManager.Add(entMD.CUIT, txtCUIT);
            ControlManager.Add(entMD.CUIL, txtCUIL);
            ControlManager.Add(entMD.ClienteTipo, cmbClienteTipo);
            ControlManager.Add(entMD.ClienteCategoria, cmbClienteCategoria);

            Direcciones.DireccionesMetadata entDirMD = Direcciones.GetMetadata();
            _direccionControlManager.Add(entDirMD.Valor, txtDireccionesDireccion);
        }

        protected override void InitializeData() {
            base.InitializeData();

            // The type combo selects the entry whose EsDefault is true. The category combo also
            // gets a category controller, so categories can be edited from it.
            UIHelper.Instance.ItemSelectorHelper.FillAndSelect<ClienteTipos>(cmbClienteTipo, new ItemSelectorFillClientesTipos());
            cmbClienteCategoria.FillAndSelect<ClienteCategorias>(new ItemSelectorFillClientesCategorias(), new ClienteCategoriasABM.ClienteCategoriasSingleABMCController());
            // Localities are listed by their Valor through GetDTODescription, with no default
            // selection.
            UIHelper.Instance.ItemSelectorHelper.Fill<Localidades>(new JA.Framework.UIHelpers.ItemSelectorHelper.FillGetDescription<Localidades>(GetDTODescription), cmbDireccionesLocalidades);
        }

        string GetDTODescription(Localidades dto) {
            return dto.Valor;
        }

        protected override void LoadFromDTO(JA.Framework.DTO.IEntity entity) {
            base.LoadFromDTO(entity);

            // Throws InvalidCastException if the entity is not a Clientes.
            Clientes cliente = (Clientes)entity;

            // Cleared first so that loading a second client does not append to the first client's
            // addresses.
            lvwDirecciones.Items.Clear();
            foreach (Direcciones dir in cliente.Direcciones) {
                ListViewItem lviDireccion = new ListViewItem();
                lviDireccion.Text = dir.Valor;
                lvwDirecciones.Items.Add(lviDireccion);
            }
        }

        protected override bool LoadMasterList_FillListViewItem(IPersistent dto, ListViewItem lvi) {
            Clientes ent = (Clientes)dto;
            // A null or empty RazonSocial falls back to the person's name. For example, Apellido
            // "Perez" and Nombre "Ana" give "Perez, Ana".
            if(ent.RazonSocial != null && ent.RazonSocial.Length > 0) {
                lvi.Text = ent.RazonSocial;
            } else {
                lvi.Text = string.Format("{0}, {1}", ent.Apellido, ent.Nombre);
            }
            // Subitems are added in column order, CUIT then CUIL, to match lvwDataCol2 and
            // lvwDataCol3.
            lvi.SubItems.Add(ent.CUIT);
            lvi.SubItems.Add(ent.CUIL);
            return true;
        }

        protected void ShowForm(Form form) {
            // Rejects null with the framework's InvalidNullParameterException instead of letting
            // Show raise a NullReferenceException.
            if(form == null) {
                throw new InvalidNullParameterException("form");
            }
            form.Show();
        }

        #region Dispose

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.txtNombre = new JA.Framework.UIControls.TextBoxLabel();
            this.txtApellido = new JA.Framework.UIControls.TextBoxLabel();
            this.txtRazonSocial = new JA.Framework.UIControls.TextBoxLabel();
            this.txtCUIT = new JA.Framework.UIControls.TextBoxLabel();
            this.txtCUIL = new JA.Framework.UIControls.TextBoxLabel();
            this.cmbClienteTipo = new JA.Framework.UIControls.ComboBoxLabel();
            this.lvwDataCol1 = new System.Windows.Forms.ColumnHeader();
            this.lvwDataCol2 = new System.Windows.Forms.ColumnHeader();
            this.lvwDataCol3 = new System.Windows.Forms.ColumnHeader();
            this.cmbClienteCategoria = new JA.Framework.UIControls.ComboBoxABM();
            this.txtCodigo = new JA.Framework.UIControls.TextBoxLabel();
            this.gbDirecciones = new System.Windows.Forms.GroupBox();
            this.lvwDirecciones = new System.Windows.Forms.ListView();
            this.lvwDireccionesColDireccion = new System.Windows.Forms.ColumnHeader();
            this.txtDireccionesDireccion = new JA.Framework.UIControls.TextBoxLabel();
            this.btnDireccionesOK = new System.Windows.Forms.Button();
            this.btnDireccionesCancel = new System.Windows.Forms.Button();
            this.cmbDireccionesLocalidades = new JA.Framework.UIControls.ComboBoxLabel();
            this.pnlDataControls.SuspendLayout();
            this.gbDirecciones.SuspendLayout();
            this.SuspendLayout();
            //
            // lvwData
            //
            this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvwDataCol1,
            this.lvwDataCol2,
            this.lvwDataCol3});
            this.lvwData.Size = new System.Drawing.Size(201, 538);
            //
            // pnlDataControls
            //
            this.pnlDataControls.Controls.Add(this.gbDirecciones);
            this.pnlDataControls.Controls.Add(this.txtCodigo);
            this.pnlDataControls.Controls.Add(this.cmbClienteCategoria);
            this.pnlDataControls.Controls.Add(this.cmbClienteTipo);
            this.pnlDataControls.Controls.Add(this.txtCUIL);
            this.pnlDataControls.Controls.Add(this.txtCUIT);
            this.pnlDataControls.Controls.Add(this.txtRazonSocial);
            this.pnlDataControls.Controls.Add(this.txtApellido);
            this.pnlDataControls.Controls.Add(this.txtNombre);
            this.pnlDataControls.Size = new System.Drawing.Size(399, 482);
            //
            // txtNombre
            //
            this.txtNombre.Caption = "Nombre";
            this.txtNombre.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNombre.CaptionHeight = 20;
            this.txtNombre.HideSelection = true;
            this.txtNombre.Location = new System.Drawing.Point(12, 40);
            this.txtNombre.MaxLength = 32767;
            this.txtNombre.Multiline = false;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.PasswordChar = '\0';
            this.txtNombre.PercentageLabel = 30;
            this.txtNombre.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtNombre.ReadOnly = false;
            this.txtNombre.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtNombre.Size = new System.Drawing.Size(372, 20);
            this.txtNombre.TabIndex = 2;
            this.txtNombre.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtNombre.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtNombre.UseSystemPasswordChar = false;
            this.txtNombre.WordWrap = true;
            //
            // txtApellido
            //
            this.txtApellido.Caption = "Apellido";
            this.txtApellido.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtApellido.CaptionHeight = 20;
            this.txtApellido.HideSelection = true;
            this.txtApellido.Location = new System.Drawing.Point(12, 68);
            this.txtApellido.MaxLength = 32767;
            this.txtApellido.Multiline = false;
            this.txtApellido.Name = "txtApellido";
            this.txtApellido.PasswordChar = '\0';
            this.txtApellido.PercentageLabel = 30;
            this.txtApellido.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtApellido.ReadOnly = false;
            this.txtApellido.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtApellido.Size = new System.Drawing.Size(372, 20);
            this.txtApellido.TabIndex = 3;
            this.txtApellido.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtApellido.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtApellido.UseSystemPasswordChar = false;
            this.txtApellido.WordWrap = true;
            //
            // txtRazonSocial
            //
            this.txtRazonSocial.Caption = "Razón Social";
            this.txtRazonSocial.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtRazonSocial.CaptionHeight = 20;
            this.txtRazonSocial.HideSelection = true;
            this.txtRazonSocial.Location = new System.Drawing.Point(12, 96);
            this.txtRazonSocial.MaxLength = 32767;
            this.txtRazonSocial.Multiline = false;
            this.txtRazonSocial.Name = "txtRazonSocial";
            this.txtRazonSocial.PasswordChar = '\0';
            this.txtRazonSocial.PercentageLabel = 30;
            this.txtRazonSocial.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtRazonSocial.ReadOnly = false;
            this.txtRazonSocial.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtRazonSocial.Size = new System.Drawing.Size(372, 20);
            this.txtRazonSocial.TabIndex = 4;
            this.txtRazonSocial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtRazonSocial.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtRazonSocial.UseSystemPasswordChar = false;
            this.txtRazonSocial.WordWrap = true;
            //
            // txtCUIT
            //
            this.txtCUIT.Caption = "CUIT";
            this.txtCUIT.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCUIT.CaptionHeight = 20;
            this.txtCUIT.HideSelection = true;
            this.txtCUIT.Location = new System.Drawing.Point(12, 124);
            this.txtCUIT.MaxLength = 32767;
            this.txtCUIT.Multiline = false;
            this.txtCUIT.Name = "txtCUIT";
            this.txtCUIT.PasswordChar = '\0';
            this.txtCUIT.PercentageLabel = 30;
            this.txtCUIT.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtCUIT.ReadOnly = false;
            this.txtCUIT.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCUIT.Size = new System.Drawing.Size(372, 20);
            this.txtCUIT.TabIndex = 5;
            this.txtCUIT.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCUIT.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCUIT.UseSystemPasswordChar = false;
            this.txtCUIT.WordWrap = true;
            //
            // txtCUIL
            //
            this.txtCUIL.Caption = "CUIL";
            this.txtCUIL.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCUIL.CaptionHeight = 20;
            this.txtCUIL.HideSelection = true;
            this.txtCUIL.Location = new System.Drawing.Point(12, 152);
            this.txtCUIL.MaxLength = 32767;
            this.txtCUIL.Multiline = false;
            this.txtCUIL.Name = "txtCUIL";
            this.txtCUIL.PasswordChar = '\0';
            this.txtCUIL.PercentageLabel = 30;
            this.txtCUIL.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtCUIL.ReadOnly = false;
            this.txtCUIL.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCUIL.Size = new System.Drawing.Size(372, 20);
            this.txtCUIL.TabIndex = 6;
            this.txtCUIL.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCUIL.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCUIL.UseSystemPasswordChar = false;
            this.txtCUIL.WordWrap = true;
            //
            // cmbClienteTipo
            //
            this.cmbClienteTipo.Caption = "Tipo";
            this.cmbClienteTipo.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmbClienteTipo.CaptionHeight = 20;
            this.cmbClienteTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClienteTipo.Location = new System.Drawing.Point(12, 180);
            this.cmbClienteTipo.MaxLength = 0;
            this.cmbClienteTipo.Name = "cmbClienteTipo";
            this.cmbClienteTipo.PercentageLabel = 30;
            this.cmbClienteTipo.Position = JA.Framework.UIControls.ComboBoxPosition.Left;
            this.cmbClienteTipo.ReadOnly = false;
            this.cmbClienteTipo.Size = new System.Drawing.Size(372, 20);
            this.cmbClienteTipo.TabIndex = 7;
            this.cmbClienteTipo.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            //
            // lvwDataCol1
            //
            this.lvwDataCol1.Text = "Cliente";
            //
            // lvwDataCol2
            //
            this.lvwDataCol2.Text = "CUIT";
            //
            // lvwDataCol3
            //
            this.lvwDataCol3.Text = "CUIL";
            //
            // cmbClienteCategoria
            //
            this.cmbClienteCategoria.Caption = "Categoría";
            this.cmbClienteCategoria.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmbClienteCategoria.CaptionHeight = 20;
            this.cmbClienteCategoria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClienteCategoria.Location = new System.Drawing.Point(12, 208);
            this.cmbClienteCategoria.MaxLength = 0;
            this.cmbClienteCategoria.Name = "cmbClienteCategoria";
            this.cmbClienteCategoria.PercentageLabel = 30;
            this.cmbClienteCategoria.Position = JA.Framework.UIControls.ComboBoxPosition.Left;
            this.cmbClienteCategoria.ReadOnly = false;
            this.cmbClienteCategoria.Size = new System.Drawing.Size(372, 20);
            this.cmbClienteCategoria.TabIndex = 8;
            this.cmbClienteCategoria.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            //
            // txtCodigo
            //
            this.txtCodigo.Caption = "Código";
            this.txtCodigo.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCodigo.CaptionHeight = 20;
            this.txtCodigo.HideSelection = true;
            this.txtCodigo.Location = new System.Drawing.Point(12, 12);
            this.txtCodigo.MaxLength = 32767;
            this.txtCodigo.Multiline = false;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.PasswordChar = '\0';
            this.txtCodigo.PercentageLabel = 30;
            this.txtCodigo.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtCodigo.ReadOnly = false;
            this.txtCodigo.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCodigo.Size = new System.Drawing.Size(372, 20);
            this.txtCodigo.TabIndex = 1;
            this.txtCodigo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCodigo.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCodigo.UseSystemPasswordChar = false;
            this.txtCodigo.WordWrap = true;
            //
            // gbDirecciones
            //
            this.gbDirecciones.Controls.Add(this.cmbDireccionesLocalidades);
            this.gbDirecciones.Controls.Add(this.btnDireccionesCancel);
            this.gbDirecciones.Controls.Add(this.btnDireccionesOK);
            this.gbDirecciones.Controls.Add(this.txtDireccionesDireccion);
            this.gbDirecciones.Controls.Add(this.lvwDirecciones);
            this.gbDirecciones.Location = new System.Drawing.Point(4, 236);
            this.gbDirecciones.Name = "gbDirecciones";
            this.gbDirecciones.Size = new System.Drawing.Size(392, 240);
            this.gbDirecciones.TabIndex = 9;
            this.gbDirecciones.TabStop = false;
            this.gbDirecciones.Text = "Direcciones";
            //
            // lvwDirecciones
            //
            this.lvwDirecciones.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvwDireccionesColDireccion});
            this.lvwDirecciones.Location = new System.Drawing.Point(4, 16);
            this.lvwDirecciones.Name = "lvwDirecciones";
            this.lvwDirecciones.Size = new System.Drawing.Size(384, 116);
            this.lvwDirecciones.TabIndex = 0;
            this.lvwDirecciones.UseCompatibleStateImageBehavior = false;
            this.lvwDirecciones.View = System.Windows.Forms.View.List;
            //
            // lvwDireccionesColDireccion
            //
            this.lvwDireccionesColDireccion.Text = "Dirección";
            //
            // txtDireccionesDireccion
            //
            this.txtDireccionesDireccion.Caption = "Dirección";
            this.txtDireccionesDireccion.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDireccionesDireccion.CaptionHeight = 20;
            this.txtDireccionesDireccion.HideSelection = true;
            this.txtDireccionesDireccion.Location = new System.Drawing.Point(8, 140);
            this.txtDireccionesDireccion.MaxLength = 32767;
            this.txtDireccionesDireccion.Multiline = false;
            this.txtDireccionesDireccion.Name = "txtDireccionesDireccion";
            this.txtDireccionesDireccion.PasswordChar = '\0';
            this.txtDireccionesDireccion.PercentageLabel = 30;
            this.txtDireccionesDireccion.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtDireccionesDireccion.ReadOnly = false;
            this.txtDireccionesDireccion.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtDireccionesDireccion.Size = new System.Drawing.Size(376, 20);
            this.txtDireccionesDireccion.TabIndex = 1;
            this.txtDireccionesDireccion.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtDireccionesDireccion.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtDireccionesDireccion.UseSystemPasswordChar = false;
            this.txtDireccionesDireccion.WordWrap = true;
            //
            // btnDireccionesOK
            //
            this.btnDireccionesOK.Location = new System.Drawing.Point(200, 212);
            this.btnDireccionesOK.Name = "btnDireccionesOK";
            this.btnDireccionesOK.Size = new System.Drawing.Size(84, 20);
            this.btnDireccionesOK.TabIndex = 3;
            this.btnDireccionesOK.Text = "OK";
            this.btnDireccionesOK.UseVisualStyleBackColor = true;
            //
            // btnDireccionesCancel
            //
            this.btnDireccionesCancel.Location = new System.Drawing.Point(292, 212);
            this.btnDireccionesCancel.Name = "btnDireccionesCancel";
            this.btnDireccionesCancel.Size = new System.Drawing.Size(84, 20);
            this.btnDireccionesCancel.TabIndex = 4;
            this.btnDireccionesCancel.Text = "Cancelar";
            this.btnDireccionesCancel.UseVisualStyleBackColor = true;
            //
            // cmbDireccionesLocalidades
            //
            this.cmbDireccionesLocalidades.Caption = "Localidad";
            this.cmbDireccionesLocalidades.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmbDireccionesLocalidades.CaptionHeight = 20;
            this.cmbDireccionesLocalidades.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDireccionesLocalidades.Location = new System.Drawing.Point(8, 168);
            this.cmbDireccionesLocalidades.MaxLength = 0;
            this.cmbDireccionesLocalidades.Name = "cmbDireccionesLocalidades";
            this.cmbDireccionesLocalidades.PercentageLabel = 30;
            this.cmbDireccionesLocalidades.Position = JA.Framework.UIControls.ComboBoxPosition.Left;
            this.cmbDireccionesLocalidades.ReadOnly = true;
            this.cmbDireccionesLocalidades.Size = new System.Drawing.Size(376, 20);
            this.cmbDireccionesLocalidades.TabIndex = 2;
            this.cmbDireccionesLocalidades.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            //
            // ClientesABMFull
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 560);
            this.Name = "ClientesABMFull";
            this.Text = "ClientesABMFull";
            this.pnlDataControls.ResumeLayout(false);
            this.gbDirecciones.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Creates each form through the parameterless constructor, so those forms have no
        /// observer.
        /// </summary>
        public class ClientesSingleABMCController : BaseABM.BaseSingleABMCController {
            protected override JA.Framework.UI.FormListDetail.Base.FormListDetailBase GetFormListDetailtBase() {
                return new ClientesABMFull();
            }
        }

        /// <summary>
        /// Maps client types to selector items: Id as the key, Descripcion as the text, and
        /// EsDefault marking the preselected item.
        /// </summary>
        class ItemSelectorFillClientesTipos : IItemSelectorFill<ClienteTipos> {
            public Guid GetId(ClienteTipos entity) {
                return entity.Id;
            }

            public string GetDescription(ClienteTipos entity) {
                return entity.Descripcion;
            }

            public bool GetIsSelected(ClienteTipos entity) {
                return entity.EsDefault;
            }
        }

        /// <summary>
        /// Same mapping as for client types, applied to client categories.
        /// </summary>
        class ItemSelectorFillClientesCategorias : IItemSelectorFill<ClienteCategorias> {
            public Guid GetId(ClienteCategorias entity) {
                return entity.Id;
            }

            public string GetDescription(ClienteCategorias entity) {
                return entity.Descripcion;
            }

            public bool GetIsSelected(ClienteCategorias entity) {
                return entity.EsDefault;
            }
        }
    }
}
