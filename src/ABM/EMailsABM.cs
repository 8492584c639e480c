/*
 * Edit form for EMails entities on top of BaseABM. GetBLL supplies the business object for EMails,
 * InitializeControlControllers binds the Valor field metadata to the single text box, and
 * LoadMasterList_FillListViewItem puts each entity's Valor into its master-list row.
 */
using System;
using System.Windows.Forms;

using JA.Framework.DTO;
using JA.Framework.Resources.Utils;
using JA.Framework.UIHelpers;
using JA.Framework.UIControls;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.BLL;

using TestUI.DTO;
using TestUI.Main.Base;
using System.Drawing;

namespace TestUI.Main.ABM
{
	/// <summary>
	/// Summary description for EMailsABM.
	/// </summary>
	public class EMailsABM : BaseABM
	{
		private System.Windows.Forms.ColumnHeader lvwDataColEMail;
		private JA.Framework.UIControls.TextBoxLabel txtEMail;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EMailsABM() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// By C# constructor order, BaseABM receives parentDTO and observer before
		/// InitializeComponent builds the controls.
		/// </summary>
		public EMailsABM(IEntity parentDTO, IObserver observer) : base(parentDTO, observer)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override IBLLPersistent GetBLL()
		{
			// The explicit cast throws InvalidCastException if the factory returns a non-null
			// object that is not IBLLPersistent.
			return (IBLLPersistent)BLLFactory.Instance.GetAssociated(typeof(EMails));
		}

		protected override void InitializeControlControllers()
		{
			base.InitializeControlControllers ();

			// The base registrations run first, then txtEMail is tied to the Valor field of
			// EMails.
			ControlManager.Add(EMails.GetMetadata().Valor, this.txtEMail);
		}
		protected override void InitializeData()
		{
			base.InitializeData ();
		}

		protected override bool LoadMasterList_FillListViewItem(JA.Framework.DTO.IPersistent dto, ListViewItem lvi)
		{
			// The cast throws InvalidCastException for any DTO that is not EMails.
			EMails dtoTemp = (EMails ) dto;
			// The row text lands under the EMail column, the list's only column.
			lvi.Text = dtoTemp.Valor;
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			this.lvwDataColEMail = new System.Windows.Forms.ColumnHeader();
			this.txtEMail = new JA.Framework.UIControls.TextBoxLabel();
			this.pnlDataControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwData
			// 
			this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.lvwDataColEMail});
			// 
			// pnlDataControls
			// 
			this.pnlDataControls.Controls.Add(this.txtEMail);
			// 
			// lvwDataColEMail
			// 
			this.lvwDataColEMail.Text = "EMail";
			this.lvwDataColEMail.Width = 180;
			// 
			// txtEMail
			// 
			this.txtEMail.Caption = "EMail";
			this.txtEMail.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtEMail.HideSelection = true;
			this.txtEMail.Location = new System.Drawing.Point(16, 20);
			this.txtEMail.MaxLength = 32767;
			this.txtEMail.Multiline = false;
			this.txtEMail.Name = "txtEMail";
			this.txtEMail.PasswordChar = '\0';
			this.txtEMail.PercentageLabel = 30;
			this.txtEMail.Position = JA.Framework.UIControls.TextBoxPosition.Right;
			this.txtEMail.ReadOnly = false;
			this.txtEMail.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.txtEMail.Size = new System.Drawing.Size(368, 20);
			this.txtEMail.TabIndex = 0;
			this.txtEMail.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtEMail.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.Text;
			this.txtEMail.UseSystemPasswordChar = false;
			this.txtEMail.WordWrap = true;
			// 
			// EMailsABM
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(604, 377);
			this.Name = "EMailsABM";
			this.Text = "EMailsABM";
			this.pnlDataControls.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
