using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.Resources.Utils;

namespace JA.Framework.UIControls
{
    /// <summary>Where the caption of a CheckedListViewLabel sits; same meaning as TextBoxPosition.</summary>
    public enum CheckedListViewPosition { Left, Bottom = 3, Vertical = 5 }

    /// <summary>The user changed the check of an item.</summary>
    public delegate void CheckedListViewItemCheckChangedDelegate(object sender, Guid itemId, CheckState itemOldCheckState, CheckState itemNewCheckState);

    /// <summary>The selected item changed; SelectedID already holds itemNewId.</summary>
    public delegate void CheckedListViewItemSelectedDelegate(object sender, Guid itemOldId, Guid itemNewId);

    /// <summary>
    /// A caption and a list of (id, text) items with check boxes: a click on an item's box checks
    /// it, a click on its text selects it.
    /// </summary>
    public class CheckedListViewLabel : CaptionedControl
    {
        private readonly ListView _list = new ListView();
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
            _list.CheckBoxes = true;
            _list.View = View.List;
            _list.MultiSelect = false;
            _list.HideSelection = false;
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
                foreach (ListViewItem item in _list.Items)
                    item.Selected = value != Guid.Empty && (Guid)item.Tag == value;
                UpdateSelection();
            }
        }

        /// <summary>The ids of all items, in list order.</summary>
        public IList<Guid> ItemIDs
        {
            get { return IDs(false); }
        }

        /// <summary>The ids of the checked items, in list order.</summary>
        public IList<Guid> CheckedIDs
        {
            get { return IDs(true); }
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
                ListViewItem item = new ListViewItem(text ?? string.Empty);
                item.Tag = id;
                item.Checked = isChecked;
                _list.Items.Add(item);
            }
            finally
            {
                _quiet--;
            }
        }

        /// <summary>Checks or unchecks the item with that id, raising no event.</summary>
        public void SetChecked(Guid id, bool isChecked)
        {
            ListViewItem item = Find(id);
            if (item == null)
                return;
            _quiet++;
            try
            {
                item.Checked = isChecked;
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
            if (_quiet > 0 || e.Index < 0 || e.Index >= _list.Items.Count || e.NewValue == e.CurrentValue)
                return;
            if (_readOnly)
            {
                e.NewValue = e.CurrentValue;
                return;
            }
            if (OnItemCheckChanged != null)
                OnItemCheckChanged(this, (Guid)_list.Items[e.Index].Tag, e.CurrentValue, e.NewValue);
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            Guid newId = _list.SelectedItems.Count == 0 ? Guid.Empty : (Guid)_list.SelectedItems[0].Tag;
            if (newId == _selectedId)
                return;
            Guid oldId = _selectedId;
            _selectedId = newId;
            if (_quiet == 0 && OnItemSelected != null)
                OnItemSelected(this, oldId, newId);
        }

        private IList<Guid> IDs(bool checkedOnly)
        {
            List<Guid> result = new List<Guid>();
            foreach (ListViewItem item in _list.Items)
                if (!checkedOnly || item.Checked)
                    result.Add((Guid)item.Tag);
            return result;
        }

        private ListViewItem Find(Guid id)
        {
            foreach (ListViewItem item in _list.Items)
                if ((Guid)item.Tag == id)
                    return item;
            return null;
        }
    }
}
