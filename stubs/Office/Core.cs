// Plain stand-in for Microsoft.Office.Core (stubs/Office, named in the README): the custom
// document properties of a workbook or document, kept in memory and saved with its file
// (Excel.cs, Word.cs), and the enums the code names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }

    public enum MsoAutoShapeType { msoShapeRectangle = 1 }

    public enum MsoDocProperties { msoPropertyTypeString = 4 }

    public enum RibbonControlSize { RibbonControlSizeLarge = 1 }

    public class DocumentProperties : DynamicObject, IEnumerable
    {
        private readonly List<DocumentProperty> properties = new List<DocumentProperty>();

        /// <summary>By name (case-insensitive, as Office) or by 1-based position.</summary>
        public DocumentProperty this[object Index] => Index is string name
            ? Find(name) ?? throw new ArgumentException("Propriété de document inconnue : " + name)
            : properties[Convert.ToInt32(Index) - 1];

        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            if (Find(Name) != null)
                throw new ArgumentException("La propriété de document existe déjà : " + Name);
            var property = new DocumentProperty(properties, Name) { Value = Value };
            properties.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() => properties.ToList().GetEnumerator();

        // Late-bound Properties[name] = value: sets the property, adding it when absent.
        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
        {
            if (indexes.Length != 1 || !(indexes[0] is string name))
                return false;
            (Find(name) ?? Add(name, false, MsoDocProperties.msoPropertyTypeString)).Value = value;
            return true;
        }

        /// <summary>The names and values, as text, that are saved with the file.</summary>
        internal Dictionary<string, string> ToText() => properties.ToDictionary(p => p.Name, p => Convert.ToString((object)p.Value));

        /// <summary>Adds the properties read back from the file, as text.</summary>
        internal void Load(IEnumerable<KeyValuePair<string, string>> saved)
        {
            foreach (KeyValuePair<string, string> property in saved)
                Add(property.Key, false, MsoDocProperties.msoPropertyTypeString, property.Value);
        }

        private DocumentProperty Find(string name)
            => properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class DocumentProperty
    {
        private readonly List<DocumentProperty> owner;

        internal DocumentProperty(List<DocumentProperty> owner, string name)
        {
            this.owner = owner;
            Name = name;
        }

        public string Name { get; }
        public dynamic Value { get; set; }

        public void Delete() => owner.Remove(this);
    }
}
