/*
 * Supplies the login step for the framework's abstract login controller. BuildUserController asks
 * BuildUser for a user and wraps it in a UserController, or returns null when none was obtained.
 */
using System;
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using JA.Framework.Resources.Exceptions;
using JA.Framework.Controller;
using System.Windows.Forms;
using TestUI.BLL;
using TestUI.DTO;
using TestUI.Main.Auth.Login;

namespace TestUI.Main.Auth
{
	public class LoginController : AbstractLoginController
	{
		public LoginController() {}

		protected override IUserController BuildUserController()
		{
			IUser usr = BuildUser();

			if (usr!=null)
				return new UserController(usr);
			
			return null;
		}

		protected IUser BuildUser()
		{
			BLLSysUsuarios bll = (BLLSysUsuarios)BLLFactory.Instance.GetAssociated(typeof(SysUsuarios));
			IUser usr = null;
			
			FormLogin frm = new FormLogin();

			// Shows the dialog again after each failed attempt. The loop ends when the user
			// cancels, leaving usr null, or when a lookup returns a user.
			while (frm.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string userName = frm.UserName;
					string password = frm.Password;

					// An empty name or password skips the lookup and counts as a failed attempt.
					if (userName.Length > 0 && password.Length > 0)
					{
						usr = bll.GetUserByUserNameAndPassword(userName, password);
					}
					else
					{
						usr = null;
					}
					
					if (usr != null)
					{
						// Clears both fields through the setters before the form is disposed.
						frm.UserName = String.Empty;
						frm.Password = String.Empty;
					}
					else
					{
						ShowLoginErrorMsg();
					}
				}
				catch(EntityNotFoundException)
				{
					// A lookup that throws EntityNotFoundException is reported the same way as one
					// that returns null.
					ShowLoginErrorMsg();
				}
				
				if (usr != null)
					break;
			}
			frm.Dispose();

			return usr;
		}

		private void ShowLoginErrorMsg()
		{
			MessageBox.Show("Los datos ingresados no son válidos\n\nIntente nuevamente", "LogIn");
		}
	}
}
