using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using JA.Framework.BLL;
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIControls;

namespace JA.Framework.UIHelpers
{
    /// <summary>
    /// Binds properties (by their metadata) to controls and moves values between an entity and the
    /// controls: a TextBoxLabel holds text, a check box a bool, a ComboBoxLabel (or ComboBoxABM) the
    /// Id of the referenced entity.
    /// </summary>
    public class ControlManager
    {
        private readonly List<Binding> _bindings = new List<Binding>();

        /// <summary>The metadata of every bound property, in the order they were added.</summary>
        public IEnumerable<IDTOPropertyMetadata> Metadata
        {
            get
            {
                List<IDTOPropertyMetadata> result = new List<IDTOPropertyMetadata>();
                foreach (Binding binding in _bindings)
                    result.Add(binding.Metadata);
                return result;
            }
        }

        /// <summary>Binds the property md describes to control (a TextBoxLabel, a CheckBox or a ComboBoxLabel).</summary>
        public void Add(IDTOPropertyMetadata md, Control control)
        {
            if (md == null)
                throw new InvalidNullParameterException("md");
            if (control == null)
                throw new InvalidNullParameterException("control");
            if (!(control is TextBoxLabel || control is System.Windows.Forms.CheckBox || control is ComboBoxLabel))
                throw new InvalidParameterException("control");
            _bindings.Add(new Binding(md, control));
        }

        /// <summary>Shows entity's bound properties in their controls.</summary>
        public void LoadFromDTO(IEntity entity)
        {
            if (entity == null)
                throw new InvalidNullParameterException("entity");
            foreach (Binding binding in _bindings)
            {
                object value = binding.Metadata.GetValue(entity);
                TextBoxLabel text = binding.Control as TextBoxLabel;
                System.Windows.Forms.CheckBox check = binding.Control as System.Windows.Forms.CheckBox;
                ComboBoxLabel combo = binding.Control as ComboBoxLabel;
                if (text != null)
                    text.Text = value == null ? string.Empty : (value as string ?? Convert.ToString(value, CultureInfo.CurrentCulture));
                else if (check != null)
                    check.Checked = value is bool && (bool)value;
                else if (combo != null)
                    combo.SelectedID = IdOf(value);
            }
        }

        /// <summary>
        /// Stores the controls' values in entity's bound properties: text ("" is null) converted to
        /// the property type, a bool, or the stored entity with the chosen Id (null for none).
        /// </summary>
        public void SaveIntoDTO(IPersistent entity)
        {
            if (entity == null)
                throw new InvalidNullParameterException("entity");
            foreach (Binding binding in _bindings)
            {
                IDTOPropertyMetadata md = binding.Metadata;
                TextBoxLabel text = binding.Control as TextBoxLabel;
                System.Windows.Forms.CheckBox check = binding.Control as System.Windows.Forms.CheckBox;
                ComboBoxLabel combo = binding.Control as ComboBoxLabel;
                if (text != null)
                    md.SetValue(entity, FromText(text.Text, md.PropType));
                else if (check != null)
                    md.SetValue(entity, check.Checked);
                else if (combo != null)
                    md.SetValue(entity, FromId(combo.SelectedID, md.PropType));
            }
        }

        /// <summary>Blanks every bound control: no text, unchecked, the combo's default item.</summary>
        public void Clear()
        {
            foreach (Binding binding in _bindings)
            {
                TextBoxLabel text = binding.Control as TextBoxLabel;
                System.Windows.Forms.CheckBox check = binding.Control as System.Windows.Forms.CheckBox;
                ComboBoxLabel combo = binding.Control as ComboBoxLabel;
                if (text != null)
                    text.Text = string.Empty;
                else if (check != null)
                    check.Checked = false;
                else if (combo != null)
                    combo.SelectedID = Guid.Empty;
            }
        }

        /// <summary>Forgets every binding.</summary>
        internal void RemoveAll()
        {
            _bindings.Clear();
        }

        private static Guid IdOf(object value)
        {
            IEntity entity = value as IEntity;
            return entity == null ? Guid.Empty : entity.Id;
        }

        private static object FromId(Guid id, Type propType)
        {
            return id == Guid.Empty ? null : BLLFactory.Instance.GetAssociated(propType).GetDTO(id);
        }

        private static object FromText(string text, Type propType)
        {
            if (string.IsNullOrEmpty(text))
                return propType.IsValueType ? Activator.CreateInstance(propType) : null;
            return Convert.ChangeType(text, propType, CultureInfo.CurrentCulture);
        }

        private sealed class Binding
        {
            public readonly IDTOPropertyMetadata Metadata;
            public readonly Control Control;

            public Binding(IDTOPropertyMetadata metadata, Control control)
            {
                Metadata = metadata;
                Control = control;
            }
        }
    }
}
