/*
 * A named node that holds either a text value or child nodes, the in-memory form of saved XML.
 * Entities build trees of these nodes, and ToXML turns a tree into XML text. SaveableEntityFactory
 * parses that text back into the same shape.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galdario.Persistance
{
    public class SaveProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Both constructors set this to an empty list, so it starts non-null; the setter can still
        /// replace it.
        /// </summary>
        public List<SaveProperty> ChildProperties { get; set; }

        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public SaveProperty(string name) : this(name, null)
        {
        }

        public SaveProperty(string name, string value)
        {
            this.Name = name;
            this.Value = value;
            this.ChildProperties = new List<SaveProperty>();
        }

        /*****************************************************************************************
         * AddChildProperty()
         *****************************************************************************************/
        public void AddChildProperty(SaveProperty childProperty)
        {
            this.ChildProperties.Add(childProperty);
        }

        /*****************************************************************************************
         * GetChildProperty()
         *****************************************************************************************/
        public SaveProperty GetChildProperty(string name)
        {
            // Returns the first child whose name matches exactly (case-sensitive), or null;
            // children that share a name after the first can be reached only through
            // ChildProperties.
            return this.ChildProperties.FirstOrDefault(o => o.Name == name);
        }

        /*****************************************************************************************
         * ToXML()
         *****************************************************************************************/
        public string ToXML()
        {
            return this.ToXElement().ToString();
        }

        /*****************************************************************************************
         * ToXElement()
         *****************************************************************************************/
        private XElement ToXElement()
        {
            // Children take precedence: a node with any child writes only its children, and a
            // Value set on that node does not reach the XML.
            if (this.ChildProperties.Count > 0)
            {
                // Recurses through the tree; every Name must be a valid XML name, or the XElement
                // constructor throws.
                return new XElement(this.Name, this.ChildProperties.Select(o => o.ToXElement()));
            }
            // A null Value gives an empty element such as <A />, which the factory reads back as
            // null; an empty string gives <A></A>, which it reads back as an empty string.
            return new XElement(this.Name, this.Value);
        }
    }
}
