/*
 * Collects a serial number through FormRegistration and hands it to the global licence controller.
 * Register returns true only when a non-empty serial was entered and the controller accepted it,
 * after a notice that the program must be restarted.
 */
using JA.Framework.Logging;
using JA.Framework.Resources.Exceptions;
using TestUI.Main.Auth.Registration;
using JA.Framework.Controller;

namespace TestUI.Main.Auth.Registration
{
    public class Registration
    {
        public bool Register()
        {
            string serial;
            if (EnterSerial(out serial))
            {
                if (GlobalController.Instance.LicenceController.EnterSerial(serial))
                {
                    ShowRegistrationOK();
                    return true;
                }
            }
            return false;
        }

        private bool EnterSerial(out string serial)
        {
            serial = null;
            FormRegistration f = new FormRegistration();
            // Reopens the same dialog until the user presses OK with a non-empty serial, or closes
            // it any other way.
            while (true)
            {
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    serial = f.Serial;
                    // A null or empty serial after OK shows an error and loops back to the dialog.
                    if (serial != null && serial.Length>0)
                        break;
                    ShowInputErrorMsg();
                }
                else
                    break;
            }

            // After a cancel, serial is still null or empty from an earlier attempt, so this
            // yields false.
            return (serial != null && serial.Length >0);
        }

        private void ShowRegistrationOK()
        {
            System.Windows.Forms.MessageBox.Show("Debe cerrar y abrir nuevamente el programa para que se valide el código de registración", "Registración");
        }

        private void ShowInputErrorMsg()
        {
            System.Windows.Forms.MessageBox.Show("Debe ingresar un número de registro válido", "Registración");
        }
    }
}
