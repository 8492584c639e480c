/*
 * Modal login dialog with a user name box, a masked password box and Login/Cancel buttons.
 * LoginController shows it and reads the two properties once it closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JA.Framework.UIControls;

namespace TestUI.Main.Auth.Login
{
	public class FormLogin : System.Windows.Forms.Form
	{
		private JA.Framework.UIControls.TextBoxLabel txtUserName;
		private JA.Framework.UIControls.TextBoxLabel txtPassword;
		/// <summary>
		/// Login and Cancel close the dialog with OK and Cancel, and as the form's Accept and
		/// Cancel buttons they also respond to Enter and Escape.
		/// </summary>
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		public FormLogin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Reading returns the typed text. Assigning any value empties the box instead of storing
		/// that value, and LoginController uses this to wipe both fields. Password behaves the same
		/// way.
		/// </summary>
		public string UserName
		{
			set { txtUserName.Text = String.Empty; }
			get { return txtUserName.Text; }
		}

		public string Password
		{
			set { txtPassword.Text = String.Empty; }
			get { return txtPassword.Text; }
		}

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
			this.txtUserName = new JA.Framework.UIControls.TextBoxLabel();
			this.txtPassword = new JA.Framework.UIControls.TextBoxLabel();
			this.btnLogin = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtUserName
			// 
			this.txtUserName.Caption = "UserName:";
			this.txtUserName.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtUserName.HideSelection = true;
			this.txtUserName.Location = new System.Drawing.Point(24, 28);
			this.txtUserName.MaxLength = 32767;
			this.txtUserName.Multiline = false;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.PasswordChar = '\0';
			this.txtUserName.PercentageLabel = 30;
			this.txtUserName.Position = JA.Framework.UIControls.TextBoxPosition.Left;
			this.txtUserName.ReadOnly = false;
			this.txtUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.txtUserName.Size = new System.Drawing.Size(236, 20);
			this.txtUserName.TabIndex = 0;
			this.txtUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtUserName.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.RemoteString;
			this.txtUserName.UseSystemPasswordChar = false;
			this.txtUserName.WordWrap = true;
			// 
			// txtPassword
			// 
			this.txtPassword.Caption = "Password:";
			this.txtPassword.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtPassword.HideSelection = true;
			this.txtPassword.Location = new System.Drawing.Point(24, 60);
			this.txtPassword.MaxLength = 32767;
			this.txtPassword.Multiline = false;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '●';
			this.txtPassword.PercentageLabel = 30;
			this.txtPassword.Position = JA.Framework.UIControls.TextBoxPosition.Left;
			this.txtPassword.ReadOnly = false;
			this.txtPassword.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.txtPassword.Size = new System.Drawing.Size(236, 20);
			this.txtPassword.TabIndex = 1;
			this.txtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.txtPassword.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.RemoteString;
			this.txtPassword.UseSystemPasswordChar = true;
			this.txtPassword.WordWrap = true;
			// 
			// btnLogin
			// 
			this.btnLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnLogin.Location = new System.Drawing.Point(128, 108);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(72, 28);
			this.btnLogin.TabIndex = 2;
			this.btnLogin.Text = "Login";
			this.btnLogin.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(212, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 28);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// FormLogin
			// 
			this.AcceptButton = this.btnLogin;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 144);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnLogin);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.txtUserName);
			this.Name = "FormLogin";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Login";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
