/*
 * Main window of the test application. It has login and logout buttons, a label showing who is
 * logged in, and buttons that open edit forms for clients, client categories, users and roles,
 * plus registration and company info. Each edit-form button first calls CheckIsLogged and, if a
 * user is logged in, opens a new form modally. Login and logout go through
 * GlobalController.Instance.LoginController and update the label only when the call reports
 * success. Registration and company info open without the login check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JA.Framework.Controller;
using JA.Framework.UIControls;
using JA.Framework.Resources.Utils;
using JA.Framework.Authorizations;
using TestUI.Main.Auth.Login;

namespace TestUI.Main
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClientes;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Button btnUsuarios;
		private System.Windows.Forms.Button btnRoles;
		private System.Windows.Forms.Button btnLogout;
		private System.Windows.Forms.Label lblWhoLogged;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnClientesCategorias;
		private System.Windows.Forms.Button btnCompanyInfo;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The designer sets Text to "TestUI - {0}", so this line must follow
			// InitializeComponent. With a full licence the title becomes "TestUI - Full Version";
			// otherwise it becomes "TestUI - Demo Version".
			Text = string.Format(Text, GlobalController.Instance.LicenceController.IsFull ? "Full Version" : "Demo Version");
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
			this.btnClientes = new System.Windows.Forms.Button();
			this.btnLogin = new System.Windows.Forms.Button();
			this.btnUsuarios = new System.Windows.Forms.Button();
			this.btnRoles = new System.Windows.Forms.Button();
			this.btnLogout = new System.Windows.Forms.Button();
			this.lblWhoLogged = new System.Windows.Forms.Label();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnClientesCategorias = new System.Windows.Forms.Button();
			this.btnCompanyInfo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnClientes
			// 
			this.btnClientes.Location = new System.Drawing.Point(16, 60);
			this.btnClientes.Name = "btnClientes";
			this.btnClientes.Size = new System.Drawing.Size(112, 52);
			this.btnClientes.TabIndex = 2;
			this.btnClientes.Text = "Clientes";
			this.btnClientes.UseVisualStyleBackColor = true;
			this.btnClientes.Click += new System.EventHandler(this.btnClientes_Click);
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(4, 4);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(80, 36);
			this.btnLogin.TabIndex = 0;
			this.btnLogin.Text = "Login";
			this.btnLogin.UseVisualStyleBackColor = true;
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// btnUsuarios
			// 
			this.btnUsuarios.Location = new System.Drawing.Point(4, 244);
			this.btnUsuarios.Name = "btnUsuarios";
			this.btnUsuarios.Size = new System.Drawing.Size(68, 24);
			this.btnUsuarios.TabIndex = 5;
			this.btnUsuarios.Text = "Usuarios";
			this.btnUsuarios.UseVisualStyleBackColor = true;
			this.btnUsuarios.Click += new System.EventHandler(this.btnUsuarios_Click);
			// 
			// btnRoles
			// 
			this.btnRoles.Location = new System.Drawing.Point(76, 244);
			this.btnRoles.Name = "btnRoles";
			this.btnRoles.Size = new System.Drawing.Size(68, 24);
			this.btnRoles.TabIndex = 6;
			this.btnRoles.Text = "Roles";
			this.btnRoles.UseVisualStyleBackColor = true;
			this.btnRoles.Click += new System.EventHandler(this.btnRoles_Click);
			// 
			// btnLogout
			// 
			this.btnLogout.Location = new System.Drawing.Point(208, 4);
			this.btnLogout.Name = "btnLogout";
			this.btnLogout.Size = new System.Drawing.Size(80, 36);
			this.btnLogout.TabIndex = 1;
			this.btnLogout.Text = "Logout";
			this.btnLogout.UseVisualStyleBackColor = true;
			this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
			// 
			// lblWhoLogged
			// 
			this.lblWhoLogged.Location = new System.Drawing.Point(92, 8);
			this.lblWhoLogged.Name = "lblWhoLogged";
			this.lblWhoLogged.Size = new System.Drawing.Size(108, 16);
			this.lblWhoLogged.TabIndex = 5;
			this.lblWhoLogged.Text = "<not logged>";
			// 
			// btnRegister
			// 
			this.btnRegister.Location = new System.Drawing.Point(204, 244);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(84, 24);
			this.btnRegister.TabIndex = 6;
			this.btnRegister.Text = "Registrar";
			this.btnRegister.UseVisualStyleBackColor = true;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnClientesCategorias
			// 
			this.btnClientesCategorias.Location = new System.Drawing.Point(4, 208);
			this.btnClientesCategorias.Name = "btnClientesCategorias";
			this.btnClientesCategorias.Size = new System.Drawing.Size(68, 24);
			this.btnClientesCategorias.TabIndex = 4;
			this.btnClientesCategorias.Text = "Categorias";
			this.btnClientesCategorias.UseVisualStyleBackColor = true;
			this.btnClientesCategorias.Click += new System.EventHandler(this.btnClientesCategorias_Click);
			// 
			// btnCompanyInfo
			// 
			this.btnCompanyInfo.Location = new System.Drawing.Point(204, 208);
			this.btnCompanyInfo.Name = "btnCompanyInfo";
			this.btnCompanyInfo.Size = new System.Drawing.Size(84, 24);
			this.btnCompanyInfo.TabIndex = 7;
			this.btnCompanyInfo.Text = "CompanyInfo";
			this.btnCompanyInfo.UseVisualStyleBackColor = true;
			this.btnCompanyInfo.Click += new System.EventHandler(this.btnCompanyInfo_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.btnCompanyInfo);
			this.Controls.Add(this.btnClientesCategorias);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.lblWhoLogged);
			this.Controls.Add(this.btnLogout);
			this.Controls.Add(this.btnRoles);
			this.Controls.Add(this.btnUsuarios);
			this.Controls.Add(this.btnLogin);
			this.Controls.Add(this.btnClientes);
			this.Name = "MainForm";
			this.Text = "TestUI - {0}";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each click creates a fresh edit form and shows it modally, which blocks the main window
		/// until that form closes.
		/// </summary>
		private void btnClientes_Click(object sender, System.EventArgs e)
		{
			if (!CheckIsLogged()) return;
			Main.ABM.ClientesABM abm = new TestUI.Main.ABM.ClientesABM();
			abm.ShowDialog();
		}

		private void btnClientesCategorias_Click(object sender, EventArgs e)
		{
			if (!CheckIsLogged()) return;
			Main.ABM.ClienteCategoriasABM abm = new TestUI.Main.ABM.ClienteCategoriasABM();
			abm.ShowDialog();
		}

		private void btnUsuarios_Click(object sender, System.EventArgs e)
		{
			if (!CheckIsLogged()) return;
			Main.ABM.UsuariosABM abm = new TestUI.Main.ABM.UsuariosABM();
			abm.ShowDialog();
		}

		private void btnRoles_Click(object sender, System.EventArgs e)
		{
			if (!CheckIsLogged()) return;
			Main.ABM.RolesABM abm = new TestUI.Main.ABM.RolesABM();
			abm.ShowDialog();
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			GlobalController gCtrl = GlobalController.Instance;
			// When LogIn returns false the label keeps its current text. When it returns true the
			// label shows the logged user's name.
			if (gCtrl.LoginController.LogIn())
			{
				lblWhoLogged.Text = gCtrl.LoginController.UserController.User.UserName;
			}
		}

		private void btnLogout_Click(object sender, System.EventArgs e)
		{
			GlobalController gCtrl = GlobalController.Instance;

			// The label goes back to the designer's "<not logged>" text only when LogOut reports
			// success.
			if (gCtrl.LoginController.LogOut())
			{
				lblWhoLogged.Text = "<not logged>";
			}
		}

		private void btnRegister_Click(object sender, EventArgs e)
		{
			Main.Auth.Registration.Registration r = new TestUI.Main.Auth.Registration.Registration();
			r.Register();
		}

		private void btnCompanyInfo_Click(object sender, EventArgs e)
		{
			GlobalController.Instance.LicenceController.EditCompanyInfo();
		}

		#region CheckIsLogged
		/// <summary>
		/// Shared guard for the edit-form buttons. It shows a message and returns false when no
		/// user is logged in.
		/// </summary>
		private bool CheckIsLogged()
		{
			if (!GlobalController.Instance.LoginController.IsLogged)
			{
				MessageBox.Show("Sorry, you must log-in into the system first", "JAFW-Test");
				return false;
			}

			return true;
		}
		#endregion
	}
}
