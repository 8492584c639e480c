/*
 * A client list-and-detail form built on BaseABM, which it feeds through overrides. GetBLL
 * supplies the Clientes business object, InitializeControlControllers binds each Clientes metadata
 * field to its control, and InitializeData fills the two combos. LoadMasterList_FillListViewItem
 * turns each record into a list row. The three buttons open separate address, phone and e-mail
 * forms for the current record. Nested helpers let other code open this form and tell the combos
 * how to read type and category entities.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JA.Framework;
using JA.Framework.UI;
using JA.Framework.UI.FormListDetail;
using JA.Framework.UI.FormListDetail.Base;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.UIHelpers;
using JA.Framework.UIHelpers.Support;
using JA.Framework.Resources.Exceptions;
using TestUI.Main.Base;
using TestUI.BLL;
using TestUI.DTO;

namespace TestUI.Main.ABM
{
	/// <summary>
	/// Summary description for ClientesABM.
	/// </summary>
	public class ClientesABM : TestUI.Main.Base.BaseABM
	{
		private JA.Framework.UIControls.TextBoxLabel txtNombre;
		private JA.Framework.UIControls.TextBoxLabel txtApellido;
		private JA.Framework.UIControls.TextBoxLabel txtCUIL;
		private JA.Framework.UIControls.TextBoxLabel txtCUIT;
		private JA.Framework.UIControls.TextBoxLabel txtRazonSocial;
		private JA.Framework.UIControls.ComboBoxLabel cmbClienteTipo;
		private System.Windows.Forms.ColumnHeader lvwDataCol1;
		private System.Windows.Forms.ColumnHeader lvwDataCol2;
		private System.Windows.Forms.ColumnHeader lvwDataCol3;
		private System.Windows.Forms.Button btnEMails;
		private System.Windows.Forms.Button btnTelefonos;
		private System.Windows.Forms.Button btnDirecciones;
		private JA.Framework.UIControls.ComboBoxABM cmbClienteCategoria;
		private JA.Framework.UIControls.TextBoxLabel txtCodigo;

		#region "boilerplate code"
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{ 
			// Managed components are released only on an explicit dispose, and the base form is
			// disposed in every case.
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}
		private System.ComponentModel.IContainer components = null;

		public ClientesABM()
			: base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public ClientesABM(JA.Framework.UI.Resources.Observer.IObserver observer)
			: base(observer)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtNombre = new JA.Framework.UIControls.TextBoxLabel();
			this.txtApellido = new JA.Framework.UIControls.TextBoxLabel();
			this.txtRazonSocial = new JA.Framework.UIControls.TextBoxLabel();
			this.txtCUIT = new JA.Framework.UIControls.TextBoxLabel();
			this.txtCUIL = new JA.Framework.UIControls.TextBoxLabel();
			this.cmbClienteTipo = new JA.Framework.UIControls.ComboBoxLabel();
			this.lvwDataCol1 = new System.Windows.Forms.ColumnHeader();
			this.lvwDataCol2 = new System.Windows.Forms.ColumnHeader();
			this.lvwDataCol3 = new System.Windows.Forms.ColumnHeader();
			this.btnDirecciones = new System.Windows.Forms.Button();
			this.btnTelefonos = new System.Windows.Forms.Button();
			this.btnEMails = new System.Windows.Forms.Button();
			this.cmbClienteCategoria = new JA.Framework.UIControls.ComboBoxABM();
			this.txtCodigo = new JA.Framework.UIControls.TextBoxLabel();
			this.pnlDataControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwData
			// 
			this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.lvwDataCol1,
																					  this.lvwDataCol2,
																					  this.lvwDataCol3});
			// 
			// pnlDataControls
			// 
			this.pnlDataControls.Controls.Add(txtCodigo);
			this.pnlDataControls.Controls.Add(cmbClienteCategoria);
			this.pnlDataControls.Controls.Add(btnEMails);
			this.pnlDataControls.Controls.Add(btnTelefonos);
			this.pnlDataControls.Controls.Add(btnDirecciones);
			this.pnlDataControls.Controls.Add(cmbClienteTipo);
			this.pnlDataControls.Controls.Add(txtCUIL);
			this.pnlDataControls.Controls.Add(txtCUIT);
			this.pnlDataControls.Controls.Add(txtRazonSocial);
			this.pnlDataControls.Controls.Add(txtApellido);
			this.pnlDataControls.Controls.Add(txtNombre);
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
			this.txtNombre.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			this.txtApellido.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			this.txtRazonSocial.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			this.txtCUIT.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			this.txtCUIL.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			this.cmbClienteTipo.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			// btnDirecciones
			// 
			this.btnDirecciones.Location = new System.Drawing.Point(60, 264);
			this.btnDirecciones.Name = "btnDirecciones";
			this.btnDirecciones.Size = new System.Drawing.Size(84, 24);
			this.btnDirecciones.TabIndex = 9;
			this.btnDirecciones.Text = "Direcciones";
			this.btnDirecciones.UseVisualStyleBackColor = true;
			this.btnDirecciones.Click += new System.EventHandler(this.btnDirecciones_Click);
			// 
			// btnTelefonos
			// 
			this.btnTelefonos.Location = new System.Drawing.Point(156, 264);
			this.btnTelefonos.Name = "btnTelefonos";
			this.btnTelefonos.Size = new System.Drawing.Size(84, 24);
			this.btnTelefonos.TabIndex = 10;
			this.btnTelefonos.Text = "Teléfonos";
			this.btnTelefonos.UseVisualStyleBackColor = true;
			this.btnTelefonos.Click += new System.EventHandler(this.btnTelefonos_Click);
			// 
			// btnEMails
			// 
			this.btnEMails.Location = new System.Drawing.Point(252, 264);
			this.btnEMails.Name = "btnEMails";
			this.btnEMails.Size = new System.Drawing.Size(84, 24);
			this.btnEMails.TabIndex = 11;
			this.btnEMails.Text = "EMails";
			this.btnEMails.UseVisualStyleBackColor = true;
			this.btnEMails.Click += new System.EventHandler(this.btnEMails_Click);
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
			this.cmbClienteCategoria.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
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
			this.txtCodigo.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.NormalText;
			this.txtCodigo.UseSystemPasswordChar = false;
			this.txtCodigo.WordWrap = true;
			// 
			// ClientesABM
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(604, 377);
			this.Name = "ClientesABM";
			this.Text = "ClientesABM";
			this.pnlDataControls.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override JA.Framework.BLL.IBLLPersistent GetBLL()
		{
			// The factory is looked up by the Clientes DTO type, and its result is cast to the
			// persistent interface the base form requires.
			return (JA.Framework.BLL.IBLLPersistent)JA.Framework.BLL.BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Clientes));
		}

		protected override void InitializeControlControllers()
		{
			// The base bindings are registered before this form adds the eight Clientes fields,
			// each paired with the control that edits it.
			base.InitializeControlControllers ();
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().Codigo, txtCodigo);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().Nombre, txtNombre);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().Apellido, txtApellido);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().RazonSocial, txtRazonSocial);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().CUIT, txtCUIT);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().CUIL, txtCUIL);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().ClienteTipo, cmbClienteTipo);
			this.ControlManager.Add(TestUI.DTO.Clientes.GetMetadata().ClienteCategoria, cmbClienteCategoria);
		}

		protected override void InitializeData()
		{
			base.InitializeData();
			UIHelper helper = new UIHelper();
			// The type combo is filled through UIHelper, and the adapter picks the entry whose
			// EsDefault is true.
			helper.ItemSelectorHelper.FillAndSelect<TestUI.DTO.ClienteTipos>(
				this.cmbClienteTipo, 
				new ItemSelectorFillClientesTipos());
			// The category combo fills itself, taking a category controller along with the fill
			// adapter.
			this.cmbClienteCategoria.FillAndSelect<TestUI.DTO.ClienteCategorias>(
				new ItemSelectorFillClientesCategorias(),
				new ClienteCategoriasABM.ClienteCategoriasSingleABMCController());
		}

		protected override bool LoadMasterList_FillListViewItem(JA.Framework.DTO.IPersistent dto, ListViewItem lvi)
		{
			TestUI.DTO.Clientes clientes = (TestUI.DTO.Clientes)dto;

			// A client with no RazonSocial, whether null or empty, is shown as "Apellido, Nombre".
			// For example, Apellido "A" and Nombre "B" give "A, B".
			if(clientes.RazonSocial == null || clientes.RazonSocial.Length == 0)
				lvi.Text = string.Format("{0}, {1}", clientes.Apellido, clientes.Nombre);
			else
				lvi.Text = clientes.RazonSocial;

			// The subitems are added in the order of the CUIT and CUIL columns declared in
			// InitializeComponent.
			lvi.SubItems.Add(clientes.CUIT);
			lvi.SubItems.Add(clientes.CUIL);
			
			return true;
		}

		#region ClientesSingleABMCController

		/// <summary>
		/// A controller whose form factory returns a new ClientesABM made with the parameterless
		/// constructor, so that form gets no observer.
		/// </summary>
		public class ClientesSingleABMCController : TestUI.Main.Base.BaseABM.BaseSingleABMCController
		{
			protected override JA.Framework.UI.FormListDetail.Base.FormListDetailBase GetFormListDetailtBase()
			{
				return new ClientesABM();
			}
		}

		#endregion

		#region ItemSelectorFillClientesTipos

		/// <summary>
		/// An adapter that takes each client type's Id, its Descripcion as display text, and its
		/// EsDefault flag as the selection.
		/// </summary>
		private class ItemSelectorFillClientesTipos : IItemSelectorFill<TestUI.DTO.ClienteTipos>
		{
			public Guid GetId(ClienteTipos entity)
			{return entity.Id;}
			public string GetDescription(ClienteTipos entity)
			{return entity.Descripcion;}
			public bool GetIsSelected(ClienteTipos entity)
			{return entity.EsDefault;}
		}
		#endregion

		#region ItemSelectorClienteCategorias
		private class ItemSelectorFillClientesCategorias : IItemSelectorFill<TestUI.DTO.ClienteCategorias>
		{
			public Guid GetId(ClienteCategorias entity)
			{return entity.Id;}
			public string GetDescription(ClienteCategorias entity)
			{return entity.Descripcion;}
			public bool GetIsSelected(ClienteCategorias entity)
			{return entity.EsDefault;}
		}
		#endregion

		protected void ShowForm(Form form)
		{
			// A null form raises InvalidNullParameterException. Otherwise Show opens the form
			// modeless, so this form stays usable.
			if(form == null)
			{throw new InvalidNullParameterException("form");}
			form.Show();
		}

		#region Direcciones

		private void btnDirecciones_Click(object sender, System.EventArgs e)
		{
			// The child form receives the record selected now and this form's observer.
			DireccionesABM direccionesABM = new DireccionesABM(this.CurrentDTO, this.Observer);
			this.ShowForm(direccionesABM);
		}
		#endregion

		#region Telefonos
		private void btnTelefonos_Click(object sender, System.EventArgs e)
		{
			TelefonosABM telefonosABM = new TelefonosABM(this.CurrentDTO, this.Observer);
			this.ShowForm(telefonosABM);
		}
		#endregion

		#region EMails
		private void btnEMails_Click(object sender, System.EventArgs e)
		{
			EMailsABM eMailsABM = new EMailsABM(this.CurrentDTO, this.Observer);
			this.ShowForm(eMailsABM);
		}
		#endregion
	}
}
