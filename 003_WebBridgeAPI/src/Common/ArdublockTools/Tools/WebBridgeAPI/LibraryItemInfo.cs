/*
 * Full library item record with display fields, sort order, an info link and a NodeXMLSave string.
 * It converts to and from SaveProperty and carries XmlSerializer element names. LibraryGroupInfo
 * overwrites its ParentID when items are loaded as part of a group. Two static helpers convert
 * between text and Base64 through UTF-8.
 */
using System;
using System.Text;

using System.Xml.Serialization;
using System.Xml;
using Galdario.Persistance;
using Galdario.Common;

namespace Galdario.WebBridge
{
    [XmlRoot("Object")]
    [Serializable]
    public class LibraryItemInfo : ISaveableEntity
    {

        [XmlElement("ID")]
        public int ID { get; set; }

        [XmlElement("ParentID")]
        public int ParentID { get; set; }

        [XmlElement("SortOrder")]
        public int SortOrder { get; set; }
   
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        [XmlElement("IconID")]
        public string IconID { get; set; }

        /// <summary>
        /// Kept as a plain string; this class neither parses nor checks its content.
        /// </summary>
        [XmlElement("NodeXMLSave")]
        public string NodeXMLSave { get; set; }

        [XmlElement("Hash")]
        public string Hash { get; set; }

        [XmlElement("InfoURL")]
        public string InfoURL { get; set; }

        /// <summary>
        /// Encodes the string as UTF-8 bytes and returns their Base64 text. For example, "AB" gives
        /// bytes 0x41 0x42 and then "QUI=". A null argument makes GetBytes throw.
        /// </summary>
        public static String XmlToBase64(String xml)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(xml));
        }
        /// <summary>
        /// Reverses XmlToBase64. Convert.FromBase64String throws FormatException on text that is
        /// not valid Base64, and the decoded bytes are read as UTF-8.
        /// </summary>
        public static String Base64ToXml(String base64)
        {
            byte[] b = Convert.FromBase64String(base64);
            return System.Text.Encoding.UTF8.GetString(b);
        }

        




        /*****************************************************************************************
         * ToSaveProperty()
         *****************************************************************************************/
        public SaveProperty ToSaveProperty(string propertyName)
        {
            // LoadEntity reads each value back by its name, so the write order here need not match
            // the read order there.
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);

            returnSaveProperty.AddChildProperty(new SaveProperty("ID", ID.ToString()));            
            returnSaveProperty.AddChildProperty(new SaveProperty("ParentID", ParentID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("SortOrder", SortOrder.ToString()));  
            returnSaveProperty.AddChildProperty(new SaveProperty("Name", Name));
            returnSaveProperty.AddChildProperty(new SaveProperty("Description", Description));
            returnSaveProperty.AddChildProperty(new SaveProperty("Hash", Hash));
            returnSaveProperty.AddChildProperty(new SaveProperty("NodeXMLSave", NodeXMLSave));
            returnSaveProperty.AddChildProperty(new SaveProperty("IconID", IconID));
            returnSaveProperty.AddChildProperty(new SaveProperty("InfoURL", InfoURL));
            return returnSaveProperty;
        }

        /*****************************************************************************************
         * LoadEntity()
         *****************************************************************************************/
        public void LoadEntity(SaveProperty saveProperty)
        { 
            // All nine fields are read in one try. A throw at one leaves it and those after it at
            // their previous values, and nothing is reported.
            try
            {
                this.ID = Toolbox.GetInteger(saveProperty.GetChildProperty("ID").Value);
                this.ParentID = Toolbox.GetInteger(saveProperty.GetChildProperty("ParentID").Value);
                this.SortOrder = Toolbox.GetInteger(saveProperty.GetChildProperty("SortOrder").Value);
                this.Name = saveProperty.GetChildProperty("Name").Value;
                this.Description = saveProperty.GetChildProperty("Description").Value;
                this.Hash = saveProperty.GetChildProperty("Hash").Value;
				this.NodeXMLSave = saveProperty.GetChildProperty("NodeXMLSave").Value;
                this.IconID = saveProperty.GetChildProperty("IconID").Value;
                this.InfoURL = saveProperty.GetChildProperty("InfoURL").Value;
            }
            catch { }
        }

        /// <summary>
        /// Equality uses ID only, so items that differ in Name, Hash or NodeXMLSave but share an ID
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LibraryItemInfo libObj = obj as LibraryItemInfo;
            if (libObj != null && libObj.ID == this.ID)
                return true;
            return false;
        }
    }
  
}
