/*
 * An XmlSerializer's TypeProvider must be given each type's element name before either call;
 * ScannerSettingsSerializer, for instance, adds SettingAtom as "Setting" and SettingAtomCollection
 * as "SettingsList". Serialize turns the object into elements through ToElement and returns the
 * text. Deserialize parses the text and rebuilds the objects through FromElement, looking names up
 * in the same TypeProvider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Alnotor.DataCollection.Xml
{
    /// <summary>
    /// Writes an object as an element named by the TypeProvider: its writable properties of simple
    /// types as attributes, a property of a named type as a child element, and the items of a list as
    /// child elements. Reading makes the objects back; elements of types it is not given are skipped.
    /// </summary>
    public class XmlSerializer
    {
        public TypeProvider TypeProvider { get; } = new TypeProvider();

        public string Serialize(object value)
        {
            return ToElement(value).ToString();
        }

        public object Deserialize(string xml)
        {
            return FromElement(XElement.Parse(xml));
        }

        private XElement ToElement(object value)
        {
            var element = new XElement(TypeProvider.GetName(value.GetType()));
            foreach (var property in Properties(value.GetType()))
            {
                var propertyValue = property.GetValue(value);
                // A null property is written as nothing, so reading leaves it as the parameterless
                // constructor set it.
                if (propertyValue == null)
                {
                    continue;
                }
                // A child element is named after its type, not its property, so reading matches it
                // back to a property by type.
                if (TypeProvider.GetName(property.PropertyType) != null)
                {
                    element.Add(ToElement(propertyValue));
                }
                else
                {
                    // The invariant culture here matches Convert.ChangeType in FromElement, so
                    // values written on one locale read back on another; true, for example, is
                    // written "True".
                    element.SetAttributeValue(property.Name, Convert.ToString(propertyValue, CultureInfo.InvariantCulture));
                }
            }
            // The list's items follow any elements written for its properties.
            if (value is IList list)
            {
                foreach (var item in list)
                {
                    element.Add(ToElement(item));
                }
            }
            return element;
        }

        private object FromElement(XElement element)
        {
            var type = TypeProvider.GetType(element.Name.LocalName);
            var value = Activator.CreateInstance(type);
            foreach (var attribute in element.Attributes())
            {
                var property = type.GetProperty(attribute.Name.LocalName);
                // Attributes with no property of that name are skipped, since the null-conditional
                // call skips converting them as well.
                property?.SetValue(value, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (var child in element.Elements().Where(e => TypeProvider.GetType(e.Name.LocalName) != null))
            {
                var item = FromElement(child);
                // A SettingsList child of a Setting sets Entries, the property of type
                // SettingAtomCollection. A Setting child of a SettingsList finds no writable
                // property of its type, so it is added to the list.
                var property = Properties(type).FirstOrDefault(p => p.PropertyType == item.GetType());
                if (property != null)
                {
                    property.SetValue(value, item);
                }
                else
                {
                    ((IList)value).Add(item);
                }
            }
            return value;
        }

        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            // Collection<T>'s writable indexer is excluded, since GetValue without an index would
            // throw.
            return type.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0);
        }
    }

    /// <summary>
    /// The element name of each type that an XmlSerializer writes and reads.
    /// </summary>
    public class TypeProvider
    {
        private readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public void Add(Type type, string name)
        {
            // Dictionary.Add throws if a name is added twice.
            _types.Add(name, type);
        }

        public string GetName(Type type)
        {
            // For a type never added, the default pair gives a null Key.
            return _types.FirstOrDefault(t => t.Value == type).Key;
        }

        public Type GetType(string name)
        {
            // The null here is what makes FromElement skip children with unknown names.
            return _types.TryGetValue(name, out var type) ? type : null;
        }
    }
}
