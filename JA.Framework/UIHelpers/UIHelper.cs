using System;
using JA.Framework.UIControls;

namespace JA.Framework.UIHelpers.Support
{
    /// <summary>How a selector shows an entity: its id, its text, and whether it starts selected.</summary>
    public interface IItemSelectorFill<T>
    {
        Guid GetId(T entity);
        string GetDescription(T entity);
        bool GetIsSelected(T entity);
    }
}

namespace JA.Framework.UIHelpers
{
    /// <summary>Entry point to the helpers that move values between entities and controls.</summary>
    public class UIHelper
    {
        private static readonly UIHelper _instance = new UIHelper();
        private static bool _appOnErrorThrowException = true;

        private readonly ItemSelectorHelper _itemSelectorHelper = new ItemSelectorHelper();
        private readonly ValueInputHelper _valueInputHelper = new ValueInputHelper();

        public static UIHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Whether an error in a control's own action (the "..." button of a ComboBoxABM) is thrown
        /// on (true, the default) or shown in a message box (false).
        /// </summary>
        public static bool AppOnErrorThrowException
        {
            get { return _appOnErrorThrowException; }
            set { _appOnErrorThrowException = value; }
        }

        public ItemSelectorHelper ItemSelectorHelper
        {
            get { return _itemSelectorHelper; }
        }

        public ValueInputHelper ValueInputHelper
        {
            get { return _valueInputHelper; }
        }
    }

    /// <summary>Moves text between properties and text boxes.</summary>
    public class ValueInputHelper
    {
        /// <summary>The text to show for value: value itself, or "" for null.</summary>
        public string TextToUI(string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>The value the control holds: its text, or null when it is empty.</summary>
        public string UIToText(TextBoxLabel control)
        {
            if (control == null)
                throw new JA.Framework.Resources.Exceptions.InvalidNullParameterException("control");
            string text = control.Text;
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
