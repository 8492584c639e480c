/*
 * A trial-period licence controller that supplies the UI steps the abstract trial controller
 * calls. Company information is gathered through the FirstRun form. While the trial runs, the user
 * sees the days left. Once it has expired, the user is offered serial registration, and a
 * successful registration ends the application by throwing CloseApplicationException.
 */
using System;
using JA.Framework.Resources.Exceptions;
using JA.Framework.Resources.Utils;
using JA.Framework.Logging;
using JA.Framework.Authorizations;
using JA.Framework.Authorizations.Data;
using JA.Framework.Authorizations.Common;
using TestUI.Main.Auth.FirstRun;
using TestUI.Main;
using TestUI.Main.Auth.Registration;
using System.Windows.Forms;

namespace TestUI.Main.Auth
{
    public class LicenceControllerTrialDays : AbstractLicenceControllerTrialDays
    {
        public LicenceControllerTrialDays()
            : base() { }

        public LicenceControllerTrialDays(int daysTrial)
            : base(daysTrial){}

        protected override bool EditCompanyInfo(ICompanyInfo companyInfo)
        {
            if (companyInfo == null)
                throw new InvalidNullParameterException("companyInfo");

            FirstRun.FirstRun f = new FirstRun.FirstRun();
            // The FillCompanyInfo result is passed straight back, so the base class decides what
            // false means.
            return f.FillCompanyInfo(companyInfo);
        }

        protected override void TrialOK()
        {
            base.TrialOK();

            // The message appears only while days remain. For example, DaysLeft 5 shows "Le quedan
            // 5 días de uso", and 0 or less shows nothing.
            if (DaysLeft > 0)
            {
                MessageBox.Show(String.Format("Le quedan {0} días de uso", DaysLeft),Program.APPNAME);
            }
        }

        protected override void TrialExpired()
        {
            // Button2 (No) is the default, so pressing Enter declines registration and the method
            // returns normally.
            if (MessageBox.Show("Lo siento. Se ha vencido su período de prueba.\n\n" +
                                "¿Desea ingresar un número de serie?", Program.APPNAME,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                //Registration
                Registration.Registration oRegistration = new Registration.Registration();
                // Only a successful registration throws. A cancelled or rejected serial falls
                // through, and the base class goes on.
                if(oRegistration.Register())
                    throw new CloseApplicationException(); //Sale de la aplicación... 
            }
        }
    }
}
