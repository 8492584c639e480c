/*
 * Edit form for address records, built on the shared list/detail base form. A text box for the
 * address value and a locality drop-down sit in the inherited detail panel, and a single list-view
 * column shows each stored address. The base form calls the overrides here to get the business
 * object for Direcciones, to bind each metadata property to its control, to load the locality
 * choices and to turn each entity into a list row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.Resources.Exceptions;
using JA.Framework.BLL;
using JA.Framework.UIControls;
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;
using TestUI.Main.Base;
using TestUI.DTO;
using JA.Framework.UIHelpers;

namespace TestUI.Main.ABM
{
	public class DireccionesABM : BaseABM
	{
		private JA.Framework.UIControls.TextBoxLabel txtDireccion;
		private JA.Framework.UIControls.ComboBoxLabel cmbLocalidades;
		private System.Windows.Forms.ColumnHeader lvwDataColDireccion;
		private System.ComponentModel.IContainer components = null;

		#region Constructors
		public DireccionesABM():base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Passes the parent entity and observer to the base. InitializeComponent then adds
		/// controls to the inherited pnlDataControls and lvwData.
		/// </summary>
		public DireccionesABM(IEntity parentDTO, IObserver observer)
					:base(parentDTO, observer)
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtDireccion = new JA.Framework.UIControls.TextBoxLabel();
			this.cmbLocalidades = new JA.Framework.UIControls.ComboBoxLabel();
			this.lvwDataColDireccion = new System.Windows.Forms.ColumnHeader();
			this.pnlDataControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwData
			// 
			this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvwDataColDireccion});
			// 
			// pnlDataControls
			// 
			this.pnlDataControls.Controls.Add(this.cmbLocalidades);
			this.pnlDataControls.Controls.Add(this.txtDireccion);
			// 
			// txtDireccion
			// 
			this.txtDireccion.Caption = "Direccion";
			this.txtDireccion.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtDireccion.HideSelection = true;
			this.txtDireccion.Location = new System.Drawing.Point(20, 16);
			this.txtDireccion.MaxLength = 32767;
			this.txtDireccion.Multiline = false;
			this.txtDireccion.Name = "txtDireccion";
			this.txtDireccion.PasswordChar = '\0';
			this.txtDireccion.PercentageLabel = 30;
			this.txtDireccion.Position = JA.Framework.UIControls.TextBoxPosition.Left;
			this.txtDireccion.ReadOnly = false;
			this.txtDireccion.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.txtDireccion.Size = new System.Drawing.Size(360, 20);
			this.txtDireccion.TabIndex = 0;
			this.txtDireccion.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtDireccion.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.RemoteString;
			this.txtDireccion.UseSystemPasswordChar = false;
			this.txtDireccion.WordWrap = true;
			// 
			// cmbLocalidades
			// 
			this.cmbLocalidades.Caption = "Localidad";
			this.cmbLocalidades.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmbLocalidades.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocalidades.Location = new System.Drawing.Point(20, 48);
			this.cmbLocalidades.MaxLength = 0;
			this.cmbLocalidades.Name = "cmbLocalidades";
			this.cmbLocalidades.PercentageLabel = 30;
			this.cmbLocalidades.Position = JA.Framework.UIControls.ComboBoxPosition.Left;
			this.cmbLocalidades.ReadOnly = true;
			this.cmbLocalidades.Size = new System.Drawing.Size(360, 20);
			this.cmbLocalidades.TabIndex = 1;
			this.cmbLocalidades.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.RemoteString;
			// 
			// lvwDataColDireccion
			// 
			this.lvwDataColDireccion.Text = "Dirección";
			this.lvwDataColDireccion.Width = 180;
			// 
			// DireccionesABM
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(604, 377);
			this.Name = "DireccionesABM";
			this.Text = "DireccionesABM";
			this.pnlDataControls.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region GetBLL
		protected override IBLLPersistent GetBLL()
		{
			// The factory is looked up by the DTO type, and the cast requires the associated
			// object to implement IBLLPersistent.
			return (IBLLPersistent)BLLFactory.Instance.GetAssociated(typeof(Direcciones));
		}
		#endregion

		#region InitializeControlControllers
		protected override void InitializeControlControllers()
		{
			// Base registrations run first. The two pairs below link the Valor and Localidad
			// metadata properties to the address box and the locality list.
			base.InitializeControlControllers();

			            
			ControlManager.Add(Direcciones.GetMetadata().Valor, txtDireccion);
			ControlManager.Add(Direcciones.GetMetadata().Localidad, cmbLocalidades);
		}
		#endregion

		#region InitializeData
		protected override void InitializeData()
		{
			base.InitializeData();

			// Fills the read-only locality list from Localidades entities, and GetDTODescription
			// supplies the text shown for each item.
			UIHelper.Instance.ItemSelectorHelper.Fill<Localidades>(
                   new JA.Framework.UIHelpers.ItemSelectorHelper.FillGetDescription<Localidades>(GetDTODescription),
                   cmbLocalidades);

		}

		private string GetDTODescription(Localidades dto)
		{
			return dto.Valor;
		}
		#endregion

		#region LoadMasterList_FillListViewItem
		protected override bool LoadMasterList_FillListViewItem(IPersistent dto, ListViewItem lvi)
		{
			// Only the item text is set, from the address value, and the method returns true for
			// every entity.
			Direcciones direccion = (Direcciones)dto;
			lvi.Text = direccion.Valor;
			return true;
		}
		#endregion
	}
}
