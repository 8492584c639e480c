/*
 * Serialize walks the entity graph depth first under a root element. A set of ids already written
 * turns any repeat of an entity into a ref-only element, which also breaks cycles. Deserialize
 * checks the root name, then rebuilds the graph with a map from id to instance, so every element
 * carrying a given id resolves to one object. Elements are read in document order, which is write
 * order, so the full element of an entity always comes before its refs. Values are written and
 * parsed with the invariant culture, so the XML does not depend on the current culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;

namespace JA.Framework.Xml
{
    /// <summary>
    /// Writes an entity graph as XML and reads it back. The root element bears the serializer's
    /// name; every entity element carries its type and id; a value property is a child element with
    /// its text, a reference a child element holding the entity, a list a child element holding one
    /// "item" element per entity. An entity met a second time is written as a reference only
    /// (ref="true"), and read back as the same instance.
    /// </summary>
    public class XmlSerializer
    {
        private readonly string _rootName;

        public XmlSerializer(string rootName)
        {
            _rootName = rootName;
        }

        public XmlElement Serialize(IEntity entity)
        {
            if (entity == null)
                throw new InvalidNullParameterException("entity");
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(_rootName);
            doc.AppendChild(root);
            Write(root, entity, new HashSet<Guid>());
            return root;
        }

        private static void Write(XmlElement element, IEntity entity, HashSet<Guid> written)
        {
            XmlDocument doc = element.OwnerDocument;
            Type type = entity.GetType();
            // The type is written as FullName plus the assembly's simple name, a form Type.GetType
            // can resolve when reading.
            element.SetAttribute("type", type.FullName + ", " + type.Assembly.GetName().Name);
            element.SetAttribute("id", entity.Id.ToString());
            // HashSet.Add returns false for an id already present. The type and id are set before
            // this check, so a ref element still carries both.
            if (!written.Add(entity.Id))
            {
                element.SetAttribute("ref", "true");
                return;
            }

            EntityProperties props = EntityProperties.Of(type);
            foreach (PropertyInfo p in props.Values)
            {
                object value = p.GetValue(entity, null);
                // Null values are left out, so on reading that property keeps whatever value the
                // entity's constructor gave it.
                if (value != null)
                    element.AppendChild(doc.CreateElement(p.Name)).InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            foreach (PropertyInfo p in props.References)
            {
                IEntity reference = (IEntity)p.GetValue(entity, null);
                if (reference != null)
                    Write((XmlElement)element.AppendChild(doc.CreateElement(p.Name)), reference, written);
            }
            foreach (PropertyInfo p in props.Lists)
            {
                // A list element is written even when the list is empty.
                XmlElement list = (XmlElement)element.AppendChild(doc.CreateElement(p.Name));
                foreach (IEntity item in (EntityList)p.GetValue(entity, null))
                    Write((XmlElement)list.AppendChild(doc.CreateElement("item")), item, written);
            }
        }

        public IEntity Deserialize(XmlElement element)
        {
            if (element == null)
                throw new InvalidNullParameterException("element");
            // The element name must equal the root name exactly, case included.
            if (element.Name != _rootName)
                throw new InvalidParameterException("element");
            return Read(element, new Dictionary<Guid, IEntity>());
        }

        private static IEntity Read(XmlElement element, Dictionary<Guid, IEntity> read)
        {
            // An element without a well-formed id makes the Guid constructor throw.
            Guid id = new Guid(element.GetAttribute("id"));
            IEntity entity;
            // A known id returns the existing instance without reading children, which a ref
            // element does not have anyway.
            if (read.TryGetValue(id, out entity))
                return entity;

            // Passing true makes Type.GetType throw when the type cannot be found, instead of
            // returning null.
            Type type = Type.GetType(element.GetAttribute("type"), true);
            entity = (IEntity)Activator.CreateInstance(type);
            entity.Id = id;
            // The entity is registered before its children are read, so a cycle back to it
            // resolves to this same instance, even though it is only partly filled.
            read[id] = entity;

            EntityProperties props = EntityProperties.Of(type);
            foreach (XmlElement child in element.ChildNodes)
            {
                // Each child is matched to a property by element name, then tested as a list, a
                // reference and a value, in that order.
                PropertyInfo p = type.GetProperty(child.Name);
                if (props.Lists.Contains(p))
                {
                    EntityList list = (EntityList)p.GetValue(entity, null);
                    // Items are appended to the list instance the entity already holds.
                    foreach (XmlElement item in child.ChildNodes)
                        list.Add(Read(item, read));
                }
                else if (props.References.Contains(p))
                    p.SetValue(entity, Read(child, read), null);
                else if (props.Values.Contains(p))
                    p.SetValue(entity, ParseValue(child.InnerText, p.PropertyType), null);
            }
            return entity;
        }

        private static object ParseValue(string text, Type type)
        {
            // Nullable types are unwrapped, so an int? property parses as an int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Guid does not implement IConvertible, so Convert.ChangeType cannot produce it, and
            // it needs its own constructor.
            if (type == typeof(Guid))
                return new Guid(text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
