/*
 * Copies company details between an ICompanyInfo object and the form's six text boxes:
 * LoadCompanyInfoFrom fills the boxes from the object, and SaveCompanyInfoTo writes their text
 * back to it.
 */
using JA.Framework.Authorizations.Data;

namespace TestUI.Main.Auth.FirstRun
{
    public partial class FormFirstRun
    {
        public FormFirstRun()
        {
            InitializeComponent();
        }

        #region Data
        public void LoadCompanyInfoFrom(ICompanyInfo companyInfo)
        {
            txtCompanyName.Text = companyInfo.Name;
            // The name box is editable only when no name is stored yet; "Acme" disables it, while
            // null or "" enables it.
            txtCompanyName.Enabled = (companyInfo.Name == null) || (0 == companyInfo.Name.Length);
            txtCompanyAddress.Text = companyInfo.Address;
            txtCompanyPhone.Text = companyInfo.Phone;
            txtCompanyFax.Text = companyInfo.Fax;
            txtCompanyWeb.Text = companyInfo.Web;
            txtCompanyEMail.Text = companyInfo.EMail;
        }

        public void SaveCompanyInfoTo(ICompanyInfo companyInfo)
        {
            // A disabled name box still holds the loaded name, so that name is written back
            // unchanged.
            companyInfo.Name = txtCompanyName.Text;
            companyInfo.Address = txtCompanyAddress.Text;
            companyInfo.Phone = txtCompanyPhone.Text;
            companyInfo.Fax = txtCompanyFax.Text;
            companyInfo.Web = txtCompanyWeb.Text;
            companyInfo.EMail = txtCompanyEMail.Text;
        }
        #endregion
    }
}
