/*
 * Full library group with display data (name, description, icon, sort order), forming a tree of
 * groups and LibraryItemInfo items, with conversion to and from SaveProperty. ToSaveProperty
 * writes the scalar fields and then recurses into Items and ChildGroups under fixed child names.
 * LoadEntity reads them back and sets each loaded item's and subgroup's ParentID to this group's
 * ID, so parent links follow the saved nesting rather than the stored ParentID values. Equals
 * compares by ID alone.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using Galdario.Persistance;
using Galdario.Common;

namespace Galdario.WebBridge
{
    [XmlRoot("Object")]
    [Serializable]
    public class LibraryGroupInfo : ISaveableEntity
    {

        [XmlElement("ID")]
        public int ID { get; set; }

        [XmlElement("ParentID")]
        public int ParentID { get; set; }

        /// <summary>
        /// Stored and loaded as an integer; nothing in this class sorts by it.
        /// </summary>
        [XmlElement("SortOrder")]
        public int SortOrder { get; set; }

        [XmlElement("Hash")]
        public string Hash { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        [XmlElement("IconID")]
        public string IconID { get; set; }

        [XmlElement("ChildGroups")]
        public List<LibraryGroupInfo> ChildGroups { get; set; }
       
        [XmlElement("Items")]
        public List<LibraryItemInfo> Items { get; set; }
            


        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public LibraryGroupInfo()
        {
            // A new or loaded group therefore always has non-null collections, empty until filled.
            ChildGroups = new List<LibraryGroupInfo>();         
            Items = new List<LibraryItemInfo>();
		}

        /*****************************************************************************************
         * ToSaveProperty()
         *****************************************************************************************/
        public SaveProperty ToSaveProperty(string propertyName)
        {
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);

            returnSaveProperty.AddChildProperty(new SaveProperty("ID", ID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("ParentID", ParentID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("SortOrder", SortOrder.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("Name", Name));
            returnSaveProperty.AddChildProperty(new SaveProperty("Description", Description));
            returnSaveProperty.AddChildProperty(new SaveProperty("IconID", IconID));    
            returnSaveProperty.AddChildProperty(new SaveProperty("Hash", Hash)); 

            // Items are written before ChildGroups, which gives Items/Item and ChildGroups/Group
            // children under every group at every level.
            SaveProperty LibraryItemsSaveProperty = new SaveProperty("Items");
            foreach (LibraryItemInfo libraryItemInfo in Items)
            {
                LibraryItemsSaveProperty.AddChildProperty(libraryItemInfo.ToSaveProperty("Item"));
            }
            returnSaveProperty.AddChildProperty(LibraryItemsSaveProperty);

            SaveProperty ChildGroupsSaveProperty = new SaveProperty("ChildGroups");
            foreach (LibraryGroupInfo childGroups in ChildGroups)
            {
                 // Recursive call: the whole subtree of each child is built before it is attached
                 // under "ChildGroups".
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
            // If any lookup throws, the load stops there without reporting it. The remaining
            // fields keep their prior values, and children added so far stay attached.
            try
            {
                this.ID = Toolbox.GetInteger(saveProperty.GetChildProperty("ID").Value);
                this.ParentID = Toolbox.GetInteger(saveProperty.GetChildProperty("ParentID").Value);
                this.SortOrder = Toolbox.GetInteger(saveProperty.GetChildProperty("SortOrder").Value);
                this.Name = saveProperty.GetChildProperty("Name").Value;
                this.Description = saveProperty.GetChildProperty("Description").Value;
                this.IconID = saveProperty.GetChildProperty("IconID").Value;
                this.Hash = saveProperty.GetChildProperty("Hash").Value;

                // Load Items
                foreach (SaveProperty childProperty in saveProperty.GetChildProperty("Items").ChildProperties)
                {
                    LibraryItemInfo loadedEntity = SaveableEntityFactory.LoadEntityFromSaveProperty<LibraryItemInfo>(childProperty) as LibraryItemInfo;
                    if (loadedEntity != null)
                    {
                        // The saved ParentID is overwritten with this group's ID, read above, so
                        // ID must be loaded before the lists. For example, an item saved with
                        // ParentID 7 inside group 12 ends up with ParentID 12.
                        loadedEntity.ParentID = this.ID;
                        this.Items.Add(loadedEntity);
                    }
                }

                // Load Child Groups
                foreach (SaveProperty childProperty in saveProperty.GetChildProperty("ChildGroups").ChildProperties)
                {
                    LibraryGroupInfo loadedEntity = SaveableEntityFactory.LoadEntityFromSaveProperty<LibraryGroupInfo>(childProperty) as LibraryGroupInfo;
                    if (loadedEntity != null)
                    {
                        // Subgroups get the same treatment: once the factory returns a child, its
                        // ParentID is set to this group's ID whatever value was saved.
                        loadedEntity.ParentID = this.ID;
                        this.ChildGroups.Add(loadedEntity);
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Equality uses ID only. Name, Hash and contents are ignored, so an edited group still
        /// matches its older copy in list lookups.
        /// </summary>
        public override bool Equals(object obj)
        {
            LibraryGroupInfo libObj = obj as LibraryGroupInfo;
            if (libObj != null && libObj.ID == this.ID)
                return true;
            return false;
        }
    }

    
  
}
