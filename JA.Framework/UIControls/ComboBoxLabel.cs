using System;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.Resources.Utils;

namespace JA.Framework.UIControls
{
    /// <summary>Where the caption of a ComboBoxLabel sits; same meaning as TextBoxPosition.</summary>
    public enum ComboBoxPosition { Left }

    /// <summary>A caption and a combo box whose items are (id, text) pairs.</summary>
    public class ComboBoxLabel : CaptionedControl
    {
        private readonly ComboBox _comboBox = new ComboBox();
        private ComboBoxPosition _position = ComboBoxPosition.Left;
        private ComboBoxStyle _dropDownStyle = ComboBoxStyle.DropDown;
        private bool _readOnly;

        public ComboBoxLabel()
        {
            AddEditor(_comboBox);
            Size = new Size(200, 21);
        }

        public ComboBoxPosition Position
        {
            get { return _position; }
            set { _position = value; PerformLayout(); }
        }

        /// <summary>The style asked for; while ReadOnly the combo is a DropDownList whatever this says.</summary>
        public ComboBoxStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set { _dropDownStyle = value; ApplyStyle(); }
        }

        /// <summary>No free text: the user can only choose one of the items.</summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; ApplyStyle(); }
        }

        public int MaxLength
        {
            get { return _comboBox.MaxLength; }
            set { _comboBox.MaxLength = value; }
        }

        /// <summary>
        /// The id of the chosen item, Guid.Empty for none. Setting Guid.Empty chooses the first item
        /// added as default, if any; an id that no item has chooses nothing.
        /// </summary>
        public Guid SelectedID
        {
            get
            {
                Item item = _comboBox.SelectedItem as Item;
                return item == null ? Guid.Empty : item.Id;
            }
            set
            {
                int index = value == Guid.Empty ? IndexOfDefault() : IndexOf(value);
                _comboBox.SelectedIndex = index;
                if (index < 0 && _comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                    _comboBox.Text = string.Empty;
            }
        }

        /// <summary>Removes every item.</summary>
        public void ClearItems()
        {
            _comboBox.Items.Clear();
            _comboBox.SelectedIndex = -1;
        }

        /// <summary>Adds an item; isDefault marks the item that SelectedID = Guid.Empty chooses.</summary>
        public void AddItem(Guid id, string text, bool isDefault)
        {
            _comboBox.Items.Add(new Item(id, text, isDefault));
        }

        /// <summary>Whether an item has that id.</summary>
        internal bool HasItem(Guid id)
        {
            return IndexOf(id) >= 0;
        }

        internal ComboBox InnerComboBox
        {
            get { return _comboBox; }
        }

        protected override int PositionValue
        {
            get { return (int)_position; }
        }

        protected override void ArrangeEditor(Rectangle bounds)
        {
            _comboBox.Bounds = bounds;
        }

        private void ApplyStyle()
        {
            _comboBox.DropDownStyle = _readOnly ? ComboBoxStyle.DropDownList : _dropDownStyle;
        }

        private int IndexOf(Guid id)
        {
            for (int i = 0; i < _comboBox.Items.Count; i++)
                if (((Item)_comboBox.Items[i]).Id == id)
                    return i;
            return -1;
        }

        private int IndexOfDefault()
        {
            for (int i = 0; i < _comboBox.Items.Count; i++)
                if (((Item)_comboBox.Items[i]).IsDefault)
                    return i;
            return -1;
        }

        private sealed class Item
        {
            public readonly Guid Id;
            public readonly string Text;
            public readonly bool IsDefault;

            public Item(Guid id, string text, bool isDefault)
            {
                Id = id;
                Text = text ?? string.Empty;
                IsDefault = isDefault;
            }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
