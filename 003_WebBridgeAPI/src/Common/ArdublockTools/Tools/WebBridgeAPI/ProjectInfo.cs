/*
 * Describes a project and its controllers, and packs the whole tree into one encrypted string and
 * back. ToEncryptedString builds a SaveProperty from ProjectInfo down through each ControllerInfo
 * and its NodeTypeInfo entries, turns it into XML and encrypts it. GetFromEncryptedString reverses
 * each step with the same StringEncrypter arguments and rebuilds the object through
 * SaveableEntityFactory.
 */
using System;
using System.Collections.Generic;

using Galdario.Common;
using Galdario.Persistance;

namespace Galdario.WebBridge
{
    /// <summary>
    /// Each member has an explicit number, so its integer value stays fixed if members are
    /// reordered or added.
    /// </summary>
    public enum LicenseType
    {
        Beta = 0,
        Free = 1,
        Home = 2,
        Commercial = 3
    }

    public class ProjectInfo : ISaveableEntity
    {
        public int UserDBID { get; set; }
        public Guid UserGUid { get; set; }
        public string LicenseActivationID { get; set; }
        public string Name { get; set; }
        public string SoftwareVersion { get; set; }
        /// <summary>
        /// Created empty in the constructor, and LoadEntity appends to it.
        /// </summary>
        public List<ControllerInfo> ControllerInfo { get; set; }
                      
        public ProjectInfo()
        {
            ControllerInfo = new List<ControllerInfo>();   
        }

        public SaveProperty ToSaveProperty(string propertyName)
        {
            SaveProperty returnSaveProperty = new SaveProperty(propertyName);
          
            returnSaveProperty.AddChildProperty(new SaveProperty("UserDBID", UserDBID.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("UserGUid", UserGUid.ToString()));
            returnSaveProperty.AddChildProperty(new SaveProperty("LicenseActivationID", LicenseActivationID));
            returnSaveProperty.AddChildProperty(new SaveProperty("Name", Name));
            returnSaveProperty.AddChildProperty(new SaveProperty("SoftwareVersion", SoftwareVersion));

            // Controllers go under one "Controllers" child, each named "Controller", and
            // LoadEntity iterates that child.
            SaveProperty ControllersPropertty = new SaveProperty("Controllers");
            foreach (var controller in this.ControllerInfo)
            {
                ControllersPropertty.AddChildProperty(controller.ToSaveProperty("Controller"));
            }
            returnSaveProperty.AddChildProperty(ControllersPropertty);
            return returnSaveProperty;
        }

        /*****************************************************************************************
         * LoadEntity()
         *****************************************************************************************/
        public void LoadEntity(SaveProperty saveProperty)
        { 
            // A throw while reading any field or controller ends the load quietly, keeping the
            // controllers added so far.
            try
            {
                this.UserDBID = Toolbox.GetInteger(saveProperty.GetChildProperty("UserDBID").Value);
                this.UserGUid = Toolbox.GetGuid(saveProperty.GetChildProperty("UserGUid").Value);
                this.LicenseActivationID = saveProperty.GetChildProperty("LicenseActivationID").Value;
                this.Name = saveProperty.GetChildProperty("Name").Value;
                this.SoftwareVersion = saveProperty.GetChildProperty("SoftwareVersion").Value;
                       

             
                // Controllers are appended rather than replacing the list, so loading into a
                // non-empty instance adds to what is already there.
                foreach (SaveProperty childProperty in saveProperty.GetChildProperty("Controllers").ChildProperties)
                {
                    ControllerInfo loadedEntity = SaveableEntityFactory.LoadEntityFromSaveProperty<ControllerInfo>(childProperty) as ControllerInfo;
                    if (loadedEntity != null)
                    {
                        this.ControllerInfo.Add(loadedEntity);
                    }
                }
            }
            catch { }
        }

       



        public String ToEncryptedString()
        {
            SaveProperty saveProperty = ToSaveProperty("ProjectInfo");
            // GetFromEncryptedString builds its StringEncrypter with the same three arguments, so
            // the string produced here turns back into the same XML.
            StringEncrypter Encrypter = new StringEncrypter("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "IV_PLACEHOLDER__");

            String xml = saveProperty.ToXML();
            return Encrypter.Encrypt( xml );
        }

        public static ProjectInfo GetFromEncryptedString(String encryptedString)
        {
            StringEncrypter Decrypter = new StringEncrypter("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "IV_PLACEHOLDER__");
            String xml = Decrypter.Decrypt(encryptedString);
               
            SaveProperty sp = SaveableEntityFactory.GetSavePropertyFromXML(xml);

            // A null result, or a node with no children, counts as no project. A saved ProjectInfo
            // always writes its five scalar fields and Controllers, so a real one passes this
            // check.
            if (sp != null && sp.ChildProperties.Count > 0)
            {
                // The as cast returns null if the factory yields another type, so callers get null
                // from either failing path.
                return SaveableEntityFactory.LoadEntityFromSaveProperty<ProjectInfo>(sp) as ProjectInfo;
            }
            return null;

        }

    }
}
