/*
 * Edit form for SysUsuarios entities on top of BaseABM. InitializeData fills the roles list with
 * SysRoles entries shown by their Descripcion. LoadFromDTO and SaveIntoDTO move user name,
 * password, first name, last name and roles between the DTO and the controls, with text passing
 * through ValueInputHelper both ways. The master list shows each user's UserName.
 */
using System;
using System.Windows.Forms;

using JA.Framework.BLL;
using JA.Framework.DTO;
using JA.Framework.UIControls;
using JA.Framework.UIHelpers;

using TestUI.Main.Base;
using TestUI.DTO;
using JA.Framework.UI.Resources.Observer;

namespace TestUI.Main.ABM
{
	/// <summary>
	/// Summary description for UsuariosABM.
	/// </summary>
	public class UsuariosABM : BaseABM
	{
		private System.Windows.Forms.ColumnHeader lvwDataColUserName;
		private JA.Framework.UIControls.TextBoxLabel txtUserName;
		private JA.Framework.UIControls.TextBoxLabel txtLastName;
		private JA.Framework.UIControls.TextBoxLabel txtFirstName;
		private JA.Framework.UIControls.TextBoxLabel txtPassword;
		/// <summary>
		/// Role choices; LoadFromDTO fills it from the user's Roles and SaveIntoDTO reads it back
		/// into them.
		/// </summary>
		private JA.Framework.UIControls.CheckedListViewLabel clvRoles;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UsuariosABM() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override IBLLPersistent GetBLL()
		{
			return (IBLLPersistent)BLLFactory.Instance.GetAssociated(typeof(SysUsuarios));
		}

		protected override void InitializeData()
		{
			base.InitializeData ();

			//Carga los roles
			UIHelper uiHelper = new UIHelper();
			// GetDTODescription is passed as the callback that turns each SysRoles entry into its
			// shown text.
			uiHelper.ItemSelectorHelper.Fill<SysRoles>(new JA.Framework.UIHelpers.ItemSelectorHelper.FillGetDescription<SysRoles>(this.GetDTODescription), this.clvRoles);
		}

		/// <summary>
		/// Returns Descripcion unchanged as the role's label in clvRoles.
		/// </summary>
		private string GetDTODescription(SysRoles dto)
		{
			return dto.Descripcion;
		}

		protected override void LoadFromDTO(IEntity dto)
		{
			// Throws InvalidCastException for an entity that is not SysUsuarios; a new UIHelper is
			// made on each call and not kept.
			SysUsuarios dtoTemp = (SysUsuarios ) dto;
			UIHelper uiHelper = new UIHelper();

			this.txtUserName.Text = uiHelper.ValueInputHelper.TextToUI(dtoTemp.UserName);
			this.txtPassword.Text = uiHelper.ValueInputHelper.TextToUI(dtoTemp.Password);
			this.txtFirstName.Text = uiHelper.ValueInputHelper.TextToUI(dtoTemp.FirstName);
            this.txtLastName.Text = uiHelper.ValueInputHelper.TextToUI(dtoTemp.LastName);

			// Hands the user's Roles list and clvRoles to ItemSelectorHelper, the reverse of the
			// call at the end of SaveIntoDTO.
			uiHelper.ItemSelectorHelper.EntityListToUI<SysRoles>(dtoTemp.Roles, this.clvRoles);
		}

		protected override void SaveIntoDTO(IPersistent dto)
		{
			// Mirrors LoadFromDTO, reading the same four text fields back in the same order.
			SysUsuarios dtoTemp = (SysUsuarios ) dto;
			UIHelper uiHelper = new UIHelper();

			dtoTemp.UserName = uiHelper.ValueInputHelper.UIToText(this.txtUserName);
			dtoTemp.Password = uiHelper.ValueInputHelper.UIToText(this.txtPassword);
			dtoTemp.FirstName = uiHelper.ValueInputHelper.UIToText(this.txtFirstName);
			dtoTemp.LastName = uiHelper.ValueInputHelper.UIToText(this.txtLastName);

			// The existing Roles collection is passed as an argument, so the call can change its
			// contents but cannot replace the property itself.
			uiHelper.ItemSelectorHelper.UIToEntityList(typeof(SysRoles), this.clvRoles, dtoTemp.Roles);
        }

		protected override bool LoadMasterList_FillListViewItem(JA.Framework.DTO.IPersistent dto, ListViewItem lvi)
		{
			SysUsuarios dtoTemp = (SysUsuarios ) dto;
			// Rows show UserName under the single UserName column.
			lvi.Text = dtoTemp.UserName;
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
            this.lvwDataColUserName = new System.Windows.Forms.ColumnHeader();
            this.txtUserName = new JA.Framework.UIControls.TextBoxLabel();
            this.txtPassword = new JA.Framework.UIControls.TextBoxLabel();
            this.txtFirstName = new JA.Framework.UIControls.TextBoxLabel();
            this.txtLastName = new JA.Framework.UIControls.TextBoxLabel();
            this.clvRoles = new JA.Framework.UIControls.CheckedListViewLabel();
            this.pnlDataControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwData
            // 
            this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.lvwDataColUserName});
            // 
            // pnlDataControls
            // 
            this.pnlDataControls.Controls.Add(this.clvRoles);
            this.pnlDataControls.Controls.Add(this.txtLastName);
            this.pnlDataControls.Controls.Add(this.txtFirstName);
            this.pnlDataControls.Controls.Add(this.txtPassword);
            this.pnlDataControls.Controls.Add(this.txtUserName);
            // 
            // lvwDataColUserName
            // 
            this.lvwDataColUserName.Text = "UserName";
            this.lvwDataColUserName.Width = 150;
            // 
            // txtUserName
            // 
            this.txtUserName.Caption = "UserName";
            this.txtUserName.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtUserName.HideSelection = true;
            this.txtUserName.Location = new System.Drawing.Point(12, 12);
            this.txtUserName.MaxLength = 32767;
            this.txtUserName.Multiline = false;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.PasswordChar = '\0';
            this.txtUserName.PercentageLabel = 30;
            this.txtUserName.Position = JA.Framework.UIControls.TextBoxPosition.Right;
            this.txtUserName.ReadOnly = false;
            this.txtUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtUserName.Size = new System.Drawing.Size(376, 20);
            this.txtUserName.TabIndex = 0;
            this.txtUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtUserName.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.Text;
            this.txtUserName.UseSystemPasswordChar = false;
            this.txtUserName.WordWrap = true;
            // 
            // txtPassword
            // 
            this.txtPassword.Caption = "Password";
            this.txtPassword.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtPassword.HideSelection = true;
            this.txtPassword.Location = new System.Drawing.Point(12, 40);
            this.txtPassword.MaxLength = 32767;
            this.txtPassword.Multiline = false;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '\0';
            this.txtPassword.PercentageLabel = 30;
            this.txtPassword.Position = JA.Framework.UIControls.TextBoxPosition.Right;
            this.txtPassword.ReadOnly = false;
            this.txtPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPassword.Size = new System.Drawing.Size(376, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtPassword.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.Text;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.WordWrap = true;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Caption = "First Name";
            this.txtFirstName.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtFirstName.HideSelection = true;
            this.txtFirstName.Location = new System.Drawing.Point(12, 68);
            this.txtFirstName.MaxLength = 32767;
            this.txtFirstName.Multiline = false;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.PasswordChar = '\0';
            this.txtFirstName.PercentageLabel = 30;
            this.txtFirstName.Position = JA.Framework.UIControls.TextBoxPosition.Right;
            this.txtFirstName.ReadOnly = false;
            this.txtFirstName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtFirstName.Size = new System.Drawing.Size(376, 20);
            this.txtFirstName.TabIndex = 3;
            this.txtFirstName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtFirstName.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.Text;
            this.txtFirstName.UseSystemPasswordChar = false;
            this.txtFirstName.WordWrap = true;
            // 
            // txtLastName
            // 
            this.txtLastName.Caption = "Last Name";
            this.txtLastName.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtLastName.HideSelection = true;
            this.txtLastName.Location = new System.Drawing.Point(12, 96);
            this.txtLastName.MaxLength = 32767;
            this.txtLastName.Multiline = false;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.PasswordChar = '\0';
            this.txtLastName.PercentageLabel = 30;
            this.txtLastName.Position = JA.Framework.UIControls.TextBoxPosition.Right;
            this.txtLastName.ReadOnly = false;
            this.txtLastName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtLastName.Size = new System.Drawing.Size(376, 20);
            this.txtLastName.TabIndex = 4;
            this.txtLastName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtLastName.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.Text;
            this.txtLastName.UseSystemPasswordChar = false;
            this.txtLastName.WordWrap = true;
            // 
            // clvRoles
            // 
            this.clvRoles.Caption = "Roles";
            this.clvRoles.CaptionAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.clvRoles.Location = new System.Drawing.Point(12, 164);
            this.clvRoles.Name = "clvRoles";
            this.clvRoles.PercentageLabel = 30;
            this.clvRoles.Position = JA.Framework.UIControls.CheckedListViewPosition.Bottom;
            this.clvRoles.ReadOnly = false;
            this.clvRoles.SelectedID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.clvRoles.Size = new System.Drawing.Size(376, 116);
            this.clvRoles.TabIndex = 5;
            this.clvRoles.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.Text;
            // 
            // UsuariosABM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 377);
            this.Name = "UsuariosABM";
            this.Text = "UsuariosABM";
            this.pnlDataControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
