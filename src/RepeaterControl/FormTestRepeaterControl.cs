/*
 * Shows a repeater filling the window and, when the form loads, has it list items of type
 * Clientes.
 */
using System;
using JA.Framework.DTO;
using TestUI.DTO;

namespace TestUI.Main.RepeaterControl
{
    using System.Windows.Forms;

    public partial class FormTestRepeaterControl : System.Windows.Forms.Form
    {
        public FormTestRepeaterControl()
        {
            InitializeComponent();
        }

        private void FormTestRepeaterControl_Load(object sender, System.EventArgs e)
        {
            // This runs on Load, after the constructor has created repeater1.
            repeater1.ListDTOItems(typeof(Clientes));
        }
    }
}
