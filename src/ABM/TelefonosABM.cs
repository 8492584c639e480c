/*
 * Phone-number maintenance form on BaseABM. It binds the Telefonos Valor field to a single text
 * box and shows each number as the text of its master-list row. It can be opened with a parent
 * entity and an observer, and it passes both to BaseABM.
 */
using System;
using TestUI.DTO;
using JA.Framework.BLL;
using JA.Framework.UIHelpers;
using System.Windows.Forms;
using JA.Framework.UIControls;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.DTO;
using TestUI.Main.Base;

namespace TestUI.Main.ABM {
    public partial class TelefonosABM : BaseABM {

        public TelefonosABM() {
            InitializeComponent();
        }

        public TelefonosABM(IEntity parentDTO, IObserver observer)
            : base(parentDTO, observer) {
            InitializeComponent();
        }

        protected override IBLLPersistent GetBLL() {
            return BLLFactory.Instance.GetAssociated(typeof(Telefonos)) as IBLLPersistent;
        }

        protected override void InitializeControlControllers() {
            base.InitializeControlControllers();

            // Valor is the only bound field, so txtTelefono is the only input the form edits.
            ControlManager.Add(Telefonos.GetMetadata().Valor, txtTelefono);
        }

        protected override void InitializeData() {
            base.InitializeData();
        }

        /// <summary>
        /// Sets only the row text, because the list has a single phone column; the cast fails for
        /// anything that is not a Telefonos.
        /// </summary>
        protected override bool LoadMasterList_FillListViewItem(IPersistent dto, ListViewItem lvi) {
            Telefonos ent = (Telefonos)dto;
            lvi.Text = ent.Valor;
            return true;
        }
    }
}
