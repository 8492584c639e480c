/*
 * Describes DTO properties through reflection and checks entities against them.
 * DTOPropertyMetadata wraps one PropertyInfo found by name.
 * DTOPropertyMetadataValidations.Validate reads each described property of an entity through
 * GetValue and collects one validation item for every required property that is empty.
 * DTOValidations.Validate separately rejects a type that is null or not assignable to IEntity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace JA.Framework.DTO.Metadata
{
    /// <summary>
    /// Required is the only cause that Validate reports.
    /// </summary>
    public enum DTOPropertyMetadataInvalidationCause { Required }

    /// <summary>One property of a DTO type: its name, how to read and write it, and its rules.</summary>
    public interface IDTOPropertyMetadata
    {
        string PropName { get; }
        Type PropType { get; }
        bool Required { get; }
        object GetValue(IEntity entity);
        void SetValue(IEntity entity, object value);
    }

    public class DTOPropertyMetadata : IDTOPropertyMetadata
    {
        private readonly PropertyInfo _property;
        private readonly bool _required;

        public DTOPropertyMetadata(Type dtoType, string propName, bool required)
        {
            // Type.GetProperty matches a public property by its exact, case-sensitive name; when
            // none matches, the name itself becomes the ArgumentException message.
            _property = dtoType.GetProperty(propName);
            if (_property == null)
                throw new ArgumentException(propName);
            _required = required;
        }

        public string PropName { get { return _property.Name; } }
        public Type PropType { get { return _property.PropertyType; } }
        public bool Required { get { return _required; } }

        /// <summary>
        /// Reads through reflection with no index arguments, so entity must be an instance of the
        /// type the property was found on; SetValue below works the same way.
        /// </summary>
        public object GetValue(IEntity entity)
        {
            return _property.GetValue(entity, null);
        }

        public void SetValue(IEntity entity, object value)
        {
            _property.SetValue(entity, value, null);
        }
    }

    public class DTOPropertyMetadataValidationItem
    {
        public DTOPropertyMetadataValidationItem(IDTOPropertyMetadata propertyMetadata, DTOPropertyMetadataInvalidationCause cause)
        {
            PropertyMetadata = propertyMetadata;
            InvalidationCause = cause;
        }

        public IDTOPropertyMetadata PropertyMetadata { get; private set; }
        public DTOPropertyMetadataInvalidationCause InvalidationCause { get; private set; }
    }

    /// <summary>
    /// Exposes only Count and non-generic enumeration of the validation items.
    /// </summary>
    public interface IDTOPropertyMetadataValidations : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>The rules that an entity breaks, one item per property.</summary>
    public class DTOPropertyMetadataValidations : List<DTOPropertyMetadataValidationItem>, IDTOPropertyMetadataValidations
    {
        /// <summary>Checks each property of metadata against entity: a required one must hold a value.</summary>
        public static DTOPropertyMetadataValidations Validate(IEntity entity, IEnumerable<IDTOPropertyMetadata> metadata)
        {
            DTOPropertyMetadataValidations result = new DTOPropertyMetadataValidations();
            foreach (IDTOPropertyMetadata md in metadata)
            {
                object value = md.GetValue(entity);
                // A value counts as empty when it is null or a string that is blank after Trim: a
                // required string holding "  " is reported, while a boxed 0 or false passes.
                if (md.Required && (value == null || (value is string && ((string)value).Trim().Length == 0)))
                    result.Add(new DTOPropertyMetadataValidationItem(md, DTOPropertyMetadataInvalidationCause.Required));
            }
            return result;
        }
    }
}

namespace JA.Framework.DTO.Resources.Validations
{
    using JA.Framework.Resources.Exceptions;

    public static class DTOValidations
    {
        /// <summary>Throws unless dtoType is an entity type.</summary>
        public static void Validate(Type dtoType)
        {
            if (dtoType == null)
                throw new InvalidNullParameterException("dtoType");
            // IsAssignableFrom also accepts IEntity itself and any interface or class deriving
            // from it; a null type throws the more specific InvalidNullParameterException first.
            if (!typeof(IEntity).IsAssignableFrom(dtoType))
                throw new InvalidParameterException("dtoType");
        }
    }
}
