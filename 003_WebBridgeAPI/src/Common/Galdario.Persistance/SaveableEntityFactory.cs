/*
 * Rebuilds SaveProperty trees from XML text and turns them into entities. GetSavePropertyFromXML
 * parses the text, and FromXElement maps each element to a node. LoadEntityFromSaveProperty
 * creates the requested type and lets it read its values from that tree.
 */
using System.Xml;
using System.Xml.Linq;

namespace Galdario.Persistance
{
    public static class SaveableEntityFactory
    {
        /*****************************************************************************************
         * GetSavePropertyFromXML()
         *****************************************************************************************/
        public static SaveProperty GetSavePropertyFromXML(string xml)
        {
            try
            {
                // PreserveWhitespace keeps spaces at the start and end of leaf text, so values
                // written by ToXML come back unchanged.
                return FromXElement(XElement.Parse(xml, LoadOptions.PreserveWhitespace));
            }
            catch (XmlException)
            {
                // Only XML syntax errors give null, as with "not xml"; callers must check for that
                // result.
                return null;
            }
        }

        /*****************************************************************************************
         * LoadEntityFromSaveProperty()
         *****************************************************************************************/
        public static ISaveableEntity LoadEntityFromSaveProperty<T>(SaveProperty saveProperty) where T : ISaveableEntity, new()
        {
            // The new() constraint lets one factory create any entity type; the result is typed as
            // ISaveableEntity, so callers cast it back to T.
            T entity = new T();
            entity.LoadEntity(saveProperty);
            return entity;
        }

        /*****************************************************************************************
         * FromXElement()
         *****************************************************************************************/
        private static SaveProperty FromXElement(XElement element)
        {
            if (!element.HasElements)
            {
                // An element with no child elements becomes a value node. Attributes are never
                // read, and text mixed in among child elements is dropped.
                return new SaveProperty(element.Name.LocalName, element.IsEmpty ? null : element.Value);
            }
            SaveProperty saveProperty = new SaveProperty(element.Name.LocalName);
            foreach (XElement childElement in element.Elements())
            {
                saveProperty.AddChildProperty(FromXElement(childElement));
            }
            return saveProperty;
        }
    }
}
