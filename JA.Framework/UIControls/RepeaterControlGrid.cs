/*
 * Shows an entity's value properties as one read-only grid row. DrawEntity rebuilds the columns
 * only when the entity's runtime type differs from the type they were built for. It then replaces
 * the single row with the current values, formatted as strings in the current culture. A null
 * entity goes through ClearEntity, which empties the rows but keeps the columns. Both paths end in
 * PaintGrid, so the grid takes on the control's back color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using JA.Framework.DTO;

namespace JA.Framework.UIControls.RepeaterGrid
{
    /// <summary>A Repeater row that shows the entity's value properties in a one-row grid, one column each.</summary>
    public class RepeaterControlGrid : RepeaterControlBase
    {
        private readonly DataGridView _grid = new DataGridView();
        /// <summary>
        /// The type the current columns were built for. It is null until the first draw, so the
        /// first entity always builds columns. ClearEntity does not reset it, so the next entity of
        /// the same type reuses the columns.
        /// </summary>
        private Type _columnsType;

        public RepeaterControlGrid()
        {
            _grid.Dock = DockStyle.Fill;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.RowHeadersVisible = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add(_grid);
            Size = new Size(374, 50);
        }

        protected override void DrawEntity()
        {
            base.DrawEntity();
            if (Entity == null)
            {
                ClearEntity();
                return;
            }
            List<PropertyInfo> properties = EntityProperties.Of(Entity.GetType()).Values;
            // The comparison is by exact runtime type, so a subclass of the previous type rebuilds
            // the columns.
            if (_columnsType != Entity.GetType())
            {
                _grid.Columns.Clear();
                foreach (PropertyInfo property in properties)
                    _grid.Columns.Add(property.Name, property.Name);
                _columnsType = Entity.GetType();
            }
            // The rows are cleared on every draw, so the grid never holds more than one row.
            _grid.Rows.Clear();
            // A type with no value properties leaves the grid with headers only and no row.
            if (properties.Count > 0)
            {
                object[] values = new object[properties.Count];
                for (int i = 0; i < properties.Count; i++)
                    values[i] = Convert.ToString(properties[i].GetValue(Entity, null), CultureInfo.CurrentCulture);
                _grid.Rows.Add(values);
            }
            PaintGrid();
        }

        protected override void ClearEntity()
        {
            base.ClearEntity();
            _grid.Rows.Clear();
            PaintGrid();
        }

        private void PaintGrid()
        {
            // BackColor is only read here, so a later change of the control's color reaches the
            // grid at the next draw or clear.
            _grid.BackgroundColor = BackColor;
            _grid.DefaultCellStyle.BackColor = BackColor;
        }
    }
}
