using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.Resources.Utils;

namespace JA.Framework.UIControls
{
    /// <summary>Where the caption of a CheckedListViewLabel sits; same meaning as TextBoxPosition.</summary>
    public enum CheckedListViewPosition { Left, Right, Top, Bottom, Horizontal, Vertical }

    /// <summary>The user changed the check of an item.</summary>
    public delegate void CheckedListViewItemCheckChangedDelegate(object sender, Guid itemId, CheckState itemOldCheckState, CheckState itemNewCheckState);

    /// <summary>The selected item changed; SelectedID already holds itemNewId.</summary>
    public delegate void CheckedListViewItemSelectedDelegate(object sender, Guid itemOldId, Guid itemNewId);

    /// <summary>A caption and a checked list whose items are (id, text) pairs.</summary>
    public class CheckedListViewLabel : CaptionedControl
    {
        private readonly CheckedListBox _list = new CheckedListBox();
        private CheckedListViewPosition _position = CheckedListViewPosition.Left;
        private bool _readOnly;
        private Guid _selectedId = Guid.Empty;
        // Above zero while the list is changed by code: no check event is raised then.
        private int _quiet;

        /// <summary>Raised only when the user changes a check, never for changes made by code.</summary>
        public event CheckedListViewItemCheckChangedDelegate OnItemCheckChanged;

        /// <summary>Raised when the selected item changes, after SelectedID holds the new id.</summary>
        public event CheckedListViewItemSelectedDelegate OnItemSelected;

        public CheckedListViewLabel()
        {
            _list.CheckOnClick = true;
            _list.IntegralHeight = false;
            _list.ItemCheck += List_ItemCheck;
            _list.SelectedIndexChanged += List_SelectedIndexChanged;
            AddEditor(_list);
            Size = new Size(200, 100);
        }

        public CheckedListViewPosition Position
        {
            get { return _position; }
            set { _position = value; PerformLayout(); }
        }

        /// <summary>The user can select items but not change their checks.</summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        /// <summary>The id of the selected item, Guid.Empty for none.</summary>
        public Guid SelectedID
        {
            get { return _selectedId; }
            set
            {
                _list.SelectedIndex = IndexOf(value);
                UpdateSelection();
            }
        }

        /// <summary>The ids of all items, in list order.</summary>
        public IList<Guid> ItemIDs
        {
            get
            {
                List<Guid> result = new List<Guid>();
                foreach (Item item in _list.Items)
                    result.Add(item.Id);
                return result;
            }
        }

        /// <summary>The ids of the checked items, in list order.</summary>
        public IList<Guid> CheckedIDs
        {
            get
            {
                List<Guid> result = new List<Guid>();
                foreach (Item item in _list.Items)
                    if (item.State == CheckState.Checked)
                        result.Add(item.Id);
                return result;
            }
        }

        /// <summary>Removes every item, raising no event.</summary>
        public void ClearItems()
        {
            _quiet++;
            try
            {
                _list.Items.Clear();
                _selectedId = Guid.Empty;
            }
            finally
            {
                _quiet--;
            }
        }

        /// <summary>Adds an item, raising no event.</summary>
        public void AddItem(Guid id, string text, bool isChecked)
        {
            _quiet++;
            try
            {
                Item item = new Item(id, text);
                item.State = isChecked ? CheckState.Checked : CheckState.Unchecked;
                _list.Items.Add(item, isChecked);
            }
            finally
            {
                _quiet--;
            }
        }

        /// <summary>Whether the item with that id is checked; false when no item has it.</summary>
        public bool GetChecked(Guid id)
        {
            int index = IndexOf(id);
            return index >= 0 && ((Item)_list.Items[index]).State == CheckState.Checked;
        }

        /// <summary>Checks or unchecks the item with that id, raising no event.</summary>
        public void SetChecked(Guid id, bool isChecked)
        {
            int index = IndexOf(id);
            if (index < 0)
                return;
            CheckState state = isChecked ? CheckState.Checked : CheckState.Unchecked;
            _quiet++;
            try
            {
                ((Item)_list.Items[index]).State = state;
                _list.SetItemCheckState(index, state);
            }
            finally
            {
                _quiet--;
            }
        }

        protected override int PositionValue
        {
            get { return (int)_position; }
        }

        protected override void ArrangeEditor(Rectangle bounds)
        {
            _list.Bounds = bounds;
        }

        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_quiet > 0 || e.Index < 0 || e.Index >= _list.Items.Count)
                return;
            if (_readOnly)
            {
                e.NewValue = e.CurrentValue;
                return;
            }
            Item item = (Item)_list.Items[e.Index];
            CheckState old = item.State;
            item.State = e.NewValue;
            if (old != e.NewValue && OnItemCheckChanged != null)
                OnItemCheckChanged(this, item.Id, old, e.NewValue);
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            Item item = _list.SelectedItem as Item;
            Guid newId = item == null ? Guid.Empty : item.Id;
            if (newId == _selectedId)
                return;
            Guid oldId = _selectedId;
            _selectedId = newId;
            if (_quiet == 0 && OnItemSelected != null)
                OnItemSelected(this, oldId, newId);
        }

        private int IndexOf(Guid id)
        {
            if (id == Guid.Empty)
                return -1;
            for (int i = 0; i < _list.Items.Count; i++)
                if (((Item)_list.Items[i]).Id == id)
                    return i;
            return -1;
        }

        private sealed class Item
        {
            public readonly Guid Id;
            public readonly string Text;
            public CheckState State;

            public Item(Guid id, string text)
            {
                Id = id;
                Text = text ?? string.Empty;
            }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
