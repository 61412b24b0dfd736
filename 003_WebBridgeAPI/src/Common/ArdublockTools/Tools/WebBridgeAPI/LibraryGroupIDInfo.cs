/*
 * Describes a library group tree by IDs, parent IDs and hashes only, with no names or content, and
 * converts it to and from SaveProperty. Each group holds its LibraryItemIDInfo items and nested
 * child groups. ToSaveProperty and LoadEntity recurse through ChildGroups, so one call writes or
 * reads a whole subtree. The Xml attributes name elements for XmlSerializer, which is a separate
 * path from the SaveProperty one.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using Galdario.Persistance;
using Galdario.Common;

namespace Galdario.WebBridge
{
    /// <summary>
    /// The root name "Object" is shared with the other library classes, so the root element alone
    /// does not tell these types apart.
    /// </summary>
    [XmlRoot("Object")]
    [Serializable]
    public class LibraryGroupIDInfo : ISaveableEntity
    {

        [XmlElement("ID")]
        public int ID { get; set; }

        [XmlElement("ParentID")]
        public int ParentID { get; set; }

        [XmlElement("Hash")]
        public string Hash { get; set; }

        [XmlElement("ChildGroups")]
        public List<LibraryGroupIDInfo> ChildGroups { get; set; }

        [XmlElement("Items")]
        public List<LibraryItemIDInfo> Items { get; set; }
            
        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public LibraryGroupIDInfo()
        {
            // Both lists start empty, so the save loops and the load appends never meet null.
            ChildGroups = new List<LibraryGroupIDInfo>();
            Items = new List<LibraryItemIDInfo>();
        }
        /*****************************************************************************************
         * ToSaveProperty()
         *****************************************************************************************/
        public SaveProperty ToSaveProperty(string propertyName)
        {
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);

            returnSaveProperty.AddChildProperty(new SaveProperty("ID", ID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("ParentID", ParentID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("Hash", Hash));

            // Items go under an "Items" child as "Item" entries, and subgroups go under
            // "ChildGroups" as "Group" entries.
            SaveProperty LibraryItemsSaveProperty = new SaveProperty("Items");
            foreach (LibraryItemIDInfo libraryItemInfo in Items)
            {
                LibraryItemsSaveProperty.AddChildProperty(libraryItemInfo.ToSaveProperty("Item"));
            }
            returnSaveProperty.AddChildProperty(LibraryItemsSaveProperty);

            SaveProperty ChildGroupsSaveProperty = new SaveProperty("ChildGroups");
            foreach (LibraryGroupIDInfo childGroups in ChildGroups)
            {
                // Recursive call: each child writes its own items and children before it is
                // attached here, so nesting depth follows tree depth.
                ChildGroupsSaveProperty.AddChildProperty(childGroups.ToSaveProperty("Group"));

            }
            returnSaveProperty.AddChildProperty(ChildGroupsSaveProperty);

            return returnSaveProperty;
        }

        /*****************************************************************************************
         * LoadEntity()
         *****************************************************************************************/
        public void LoadEntity(SaveProperty saveProperty)
        {
            // A throw at any step ends the load quietly, and items or groups added before the
            // throw stay in the lists.
            try
            {
                this.ID = Toolbox.GetInteger(saveProperty.GetChildProperty("ID").Value);
                this.ParentID = Toolbox.GetInteger(saveProperty.GetChildProperty("ParentID").Value);
                this.Hash = saveProperty.GetChildProperty("Hash").Value;

                // Load Items
                foreach (SaveProperty childProperty in saveProperty.GetChildProperty("Items").ChildProperties)
                {
                    // Items keep the ParentID saved with them. Unlike LibraryGroupInfo, this
                    // loader does not reset it to this group's ID.
                    LibraryItemIDInfo loadedEntity = SaveableEntityFactory.LoadEntityFromSaveProperty<LibraryItemIDInfo>(childProperty) as LibraryItemIDInfo;
                    if (loadedEntity != null)
                    {
                        this.Items.Add(loadedEntity);
                    }
                }

                // Load Child Groups
                foreach (SaveProperty childProperty in saveProperty.GetChildProperty("ChildGroups").ChildProperties)
                {
                    // Child groups also keep their stored ParentID, so parent links come from the
                    // saved values, not from the nesting.
                    LibraryGroupIDInfo loadedEntity = SaveableEntityFactory.LoadEntityFromSaveProperty<LibraryGroupIDInfo>(childProperty) as LibraryGroupIDInfo;
                    if (loadedEntity != null)
                    {
                        this.ChildGroups.Add(loadedEntity);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Two groups are equal when their IDs match, and Hash, ParentID and contents are ignored.
        /// List.Contains or Remove therefore treats a changed group with the same ID as the same
        /// entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            LibraryGroupIDInfo libObj = obj as LibraryGroupIDInfo;
            if (libObj != null && libObj.ID == this.ID)
                return true;
            return false;
        }

     
    }
    
  
}
