/*
 * Shows a modal dialog prefilled from the given company info. Each time the user confirms, it
 * writes the edits back and checks IsValid. On invalid data it shows an error and reopens the
 * dialog, and a cancel ends the loop.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using JA.Framework.Resources.Exceptions;
using JA.Framework.BLL;

namespace TestUI.Main.Auth.FirstRun
{
	/// <summary>
	/// Summary description for FirstRun.
	/// </summary>
	public class FirstRun
	{
		public bool FillCompanyInfo(JA.Framework.Authorizations.Data.ICompanyInfo companyInfo)
		{
			if(companyInfo == null)
			{throw new InvalidNullParameterException("companyInfo");}

			FormFirstRun form = new FormFirstRun();
			bool show = false;

			form.LoadCompanyInfoFrom(companyInfo);
			for(;;)
			{
				show = false;
				if(form.ShowDialog() != DialogResult.OK)
				{ break; }
				form.SaveCompanyInfoTo(companyInfo);
				if(companyInfo != null && companyInfo.IsValid())
				{ 
					show = true;
					break;
				}
				this.ShowInputErrorMsg();
			}
			form.Dispose();
			// True only when the user confirmed and the data validated. A cancel returns false.
			return (show && companyInfo.IsValid());
		}

		private void ShowInputErrorMsg()
		{
			MessageBox.Show(
				"Los datos ingresados no son válidos\n\n" +
				"Intente nuevamente",
				"LogIn");
		}
	}
}
