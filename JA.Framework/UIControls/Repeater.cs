using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.BLL;
using JA.Framework.DTO;
using JA.Framework.DTO.Resources.Validations;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UI.Resources.Observer;

namespace JA.Framework.UIControls
{
    /// <summary>What happened to an entity that a Repeater shows.</summary>
    public enum EnumRepeaterAction { Add, Update, Delete }

    /// <summary>Pairs a DTO type with the row control (a RepeaterControlBase) a Repeater shows it with.</summary>
    public abstract class AbstractRepeaterDTOController
    {
        private readonly Type _controlType;
        private readonly Type _dtoType;

        protected AbstractRepeaterDTOController(Type controlType, Type dtoType)
        {
            if (controlType == null)
                throw new InvalidNullParameterException("controlType");
            if (!typeof(RepeaterControlBase).IsAssignableFrom(controlType))
                throw new InvalidParameterException("controlType");
            DTOValidations.Validate(dtoType);
            _controlType = controlType;
            _dtoType = dtoType;
        }

        public Type DTOType
        {
            get { return _dtoType; }
        }

        /// <summary>A new row control.</summary>
        internal RepeaterControlBase CreateControl()
        {
            return (RepeaterControlBase)Activator.CreateInstance(_controlType);
        }
    }

    /// <summary>One row of a Repeater: draws its Entity on a background that alternates by row index.</summary>
    public class RepeaterControlBase : UserControl
    {
        private IEntity _entity;
        private Color _rowColorEven = Color.White;
        private Color _rowColorOdd = Color.WhiteSmoke;
        private int _rowIndex;

        /// <summary>The entity shown; setting it draws it.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEntity Entity
        {
            get { return _entity; }
            set
            {
                _entity = value;
                DrawEntity();
            }
        }

        /// <summary>The Repeater that holds this row.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Repeater Repeater { get; set; }

        /// <summary>Position of the row in its Repeater, from 0; even and odd rows get their own colour.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                _rowIndex = value;
                PaintRowColor();
            }
        }

        public Color RowColorEven
        {
            get { return _rowColorEven; }
            set
            {
                _rowColorEven = value;
                PaintRowColor();
            }
        }

        public Color RowColorOdd
        {
            get { return _rowColorOdd; }
            set
            {
                _rowColorOdd = value;
                PaintRowColor();
            }
        }

        /// <summary>Shows Entity. Base: paints the row colour; subclasses fill their controls.</summary>
        protected virtual void DrawEntity()
        {
            PaintRowColor();
        }

        /// <summary>Shows no entity. Base: paints the row colour; subclasses blank their controls.</summary>
        protected virtual void ClearEntity()
        {
            PaintRowColor();
        }

        private void PaintRowColor()
        {
            BackColor = _rowIndex % 2 == 0 ? _rowColorEven : _rowColorOdd;
        }
    }

    /// <summary>
    /// A vertical, scrolling stack of rows, one per entity, each drawn by the row control that the
    /// registered controller of the entity's type names.
    /// </summary>
    public class Repeater : UserControl
    {
        private static readonly Dictionary<Type, AbstractRepeaterDTOController> _controllers = new Dictionary<Type, AbstractRepeaterDTOController>();

        private readonly List<RepeaterControlBase> _rows = new List<RepeaterControlBase>();
        private readonly IObserver _observer;
        private Type _dtoType;

        public Repeater()
        {
            AutoScroll = true;
            _observer = new RepeaterObserver(this);
        }

        /// <summary>Registers controller as the one for its DTO type, replacing any earlier one.</summary>
        public static void AddItemController(AbstractRepeaterDTOController controller)
        {
            if (controller == null)
                throw new InvalidNullParameterException("controller");
            lock (_controllers)
                _controllers[controller.DTOType] = controller;
        }

        /// <summary>An observer that passes every notification to Refresh.</summary>
        [Browsable(false)]
        public IObserver Observer
        {
            get { return _observer; }
        }

        /// <summary>Shows every stored entity of dtoType, one row each.</summary>
        public void ListDTOItems(Type dtoType)
        {
            DTOValidations.Validate(dtoType);
            if (GetController(dtoType) == null)
                throw new InvalidParameterException("dtoType");
            IList entities = BLLFactory.Instance.GetAssociated(dtoType).List();
            SuspendLayout();
            try
            {
                ClearRows();
                _dtoType = dtoType;
                foreach (object item in entities)
                {
                    IEntity entity = item as IEntity;
                    if (entity != null)
                        AddRow(entity);
                }
            }
            finally
            {
                ResumeLayout(true);
            }
        }

        /// <summary>
        /// Brings the rows up to date with what happened to entity: Add appends a row, Update redraws
        /// the row with that Id, Delete removes it; Add and Update show the entity as stored. Entities
        /// that are not of the listed type (or, before anything is listed, of a type with no
        /// registered controller) are not shown here and are ignored.
        /// </summary>
        public void Refresh(IPersistent entity, EnumRepeaterAction action)
        {
            if (entity == null)
                throw new InvalidNullParameterException("entity");
            if (_dtoType != null ? !_dtoType.IsInstanceOfType(entity) : GetController(entity.GetType()) == null)
                return;
            int index = IndexOfRow(entity.Id);
            if (action == EnumRepeaterAction.Delete)
            {
                if (index >= 0)
                    RemoveRow(index);
                return;
            }
            IEntity stored = BLLFactory.Instance.GetAssociated(entity.GetType()).GetDTO(entity.Id) ?? entity;
            if (index >= 0)
                _rows[index].Entity = stored;
            else if (action == EnumRepeaterAction.Add)
                AddRow(stored);
        }

        /// <summary>Arranges the rows first, so the scroll bars follow their final bounds.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            ArrangeRows();
            base.OnLayout(e);
        }

        private static AbstractRepeaterDTOController GetController(Type dtoType)
        {
            lock (_controllers)
            {
                AbstractRepeaterDTOController controller;
                for (Type t = dtoType; t != null; t = t.BaseType)
                    if (_controllers.TryGetValue(t, out controller))
                        return controller;
                return null;
            }
        }

        private void AddRow(IEntity entity)
        {
            AbstractRepeaterDTOController controller = GetController(entity.GetType());
            if (controller == null)
                throw new InvalidParameterException("entity");
            RepeaterControlBase row = controller.CreateControl();
            row.Repeater = this;
            row.RowIndex = _rows.Count;
            row.Entity = entity;
            _rows.Add(row);
            Controls.Add(row);
            PerformLayout();
        }

        private void RemoveRow(int index)
        {
            RepeaterControlBase row = _rows[index];
            _rows.RemoveAt(index);
            Controls.Remove(row);
            for (int i = index; i < _rows.Count; i++)
                _rows[i].RowIndex = i;
            // The row may be removed from one of its own event handlers (its context menu), so it
            // is disposed once that handler has returned.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(row.Dispose));
            else
                row.Dispose();
            PerformLayout();
        }

        private void ClearRows()
        {
            while (_rows.Count > 0)
                RemoveRow(_rows.Count - 1);
        }

        private int IndexOfRow(Guid id)
        {
            for (int i = 0; i < _rows.Count; i++)
                if (_rows[i].Entity != null && _rows[i].Entity.Id == id)
                    return i;
            return -1;
        }

        private void ArrangeRows()
        {
            Point origin = AutoScrollPosition;
            int y = origin.Y;
            int minWidth = 0;
            foreach (RepeaterControlBase row in _rows)
            {
                minWidth = Math.Max(minWidth, row.MinimumSize.Width);
                // DisplayRectangle leaves out the vertical scroll bar where ClientSize does not (Mono).
                row.SetBounds(origin.X, y, Math.Max(DisplayRectangle.Width, row.MinimumSize.Width), row.Height);
                y += row.Height;
            }
            Size extent = new Size(minWidth, y - origin.Y);
            if (AutoScrollMinSize != extent)
                AutoScrollMinSize = extent;
        }

        private sealed class RepeaterObserver : IObserver
        {
            private readonly Repeater _repeater;

            public RepeaterObserver(Repeater repeater)
            {
                _repeater = repeater;
            }

            public void Notify(IPersistent entity, EnumRepeaterAction action)
            {
                _repeater.Refresh(entity, action);
            }
        }
    }
}
