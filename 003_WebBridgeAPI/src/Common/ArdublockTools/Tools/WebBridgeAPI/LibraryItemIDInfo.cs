/*
 * Identifies one library item by ID, parent group ID and hash, converts it to and from a
 * three-field SaveProperty, and serves as the item type inside LibraryGroupIDInfo.
 */
using System;

using System.Xml.Serialization;
using Galdario.Persistance;
using Galdario.Common;

namespace Galdario.WebBridge
{
    [XmlRoot("Object")]
    [Serializable]
    public class LibraryItemIDInfo : ISaveableEntity
    {

        [XmlElement("ID")]
        public int ID { get; set; }

        [XmlElement("ParentID")]
        public int ParentID { get; set; }

        [XmlElement("Hash")]
        public string Hash { get; set; }
  
        /*****************************************************************************************
         * ToSaveProperty()
         *****************************************************************************************/
        public SaveProperty ToSaveProperty(string propertyName)
        {
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);
           
            // The integers are written as decimal strings and parsed back with Toolbox.GetInteger
            // in LoadEntity.
            returnSaveProperty.AddChildProperty(new SaveProperty("ID", ID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("ParentID", ParentID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("Hash", Hash));
             
            return returnSaveProperty;
        }

        /*****************************************************************************************
         * LoadEntity()
         *****************************************************************************************/
        public void LoadEntity(SaveProperty saveProperty)
        { 
            // A throw from any lookup is discarded, and that field and the fields after it keep
            // their previous values.
            try
            {
                this.ID = Toolbox.GetInteger(saveProperty.GetChildProperty("ID").Value);
                this.ParentID = Toolbox.GetInteger(saveProperty.GetChildProperty("ParentID").Value);
                this.Hash = saveProperty.GetChildProperty("Hash").Value;
            }
            catch { }
        }

        /// <summary>
        /// Equality uses ID only, so two items with the same ID but different Hash or ParentID
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LibraryItemIDInfo libObj = obj as LibraryItemIDInfo;
            if (libObj != null && libObj.ID == this.ID)
                return true;
            return false;
        }
    }
  
}
