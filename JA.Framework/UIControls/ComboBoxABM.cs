using System;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UI.FormListDetail.Base;
using JA.Framework.UIHelpers;
using JA.Framework.UIHelpers.Support;

namespace JA.Framework.UIControls
{
    /// <summary>
    /// A ComboBoxLabel with a "..." button that opens the list screen of its items; when that
    /// screen closes the combo is filled again, so an item added there can be chosen.
    /// </summary>
    public class ComboBoxABM : ComboBoxLabel
    {
        private const int ButtonWidth = 24;
        private const int ButtonGap = 2;

        private readonly Button _button = new Button();
        private SingleABMCControllerBase _controller;
        private Action _refill;

        public ComboBoxABM()
        {
            _button.Text = "...";
            // A small font: at the combo's height a default-font "..." is not drawn under Mono.
            _button.Font = new Font(FontFamily.GenericSansSerif, 7f);
            _button.Padding = Padding.Empty;
            _button.Enabled = false;
            _button.Click += Button_Click;
            Controls.Add(_button);
        }

        /// <summary>
        /// Fills the combo with every T (see ItemSelectorHelper.FillAndSelect) and keeps fill and
        /// controller for the "..." button, which opens controller's screen.
        /// </summary>
        public void FillAndSelect<T>(IItemSelectorFill<T> fill, SingleABMCControllerBase controller) where T : IEntity
        {
            if (fill == null)
                throw new InvalidNullParameterException("fill");
            if (controller == null)
                throw new InvalidNullParameterException("controller");
            _controller = controller;
            _refill = delegate { UIHelper.Instance.ItemSelectorHelper.FillAndSelect<T>(this, fill); };
            _refill();
            _button.Enabled = true;
        }

        protected override void ArrangeEditor(Rectangle bounds)
        {
            int width = Math.Min(ButtonWidth, bounds.Width);
            int comboWidth = Math.Max(0, bounds.Width - width - ButtonGap);
            base.ArrangeEditor(new Rectangle(bounds.X, bounds.Y, comboWidth, bounds.Height));
            _button.SetBounds(bounds.Right - width, bounds.Y, width, Math.Min(bounds.Height, InnerComboBox.Height));
        }

        /// <summary>
        /// Opens the screen modally, then fills the combo again keeping the chosen item when it is
        /// still there. Errors are shown unless UIHelper.AppOnErrorThrowException asks to throw them.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            try
            {
                Guid current = SelectedID;
                _controller.ShowDialog();
                _refill();
                if (current != Guid.Empty && HasItem(current))
                    SelectedID = current;
            }
            catch (Exception ex)
            {
                if (UIHelper.AppOnErrorThrowException)
                    throw;
                MessageBox.Show(ex.Message, Caption);
            }
        }
    }
}
