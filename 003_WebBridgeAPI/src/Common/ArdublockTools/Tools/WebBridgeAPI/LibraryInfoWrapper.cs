/*
 * Carries flat lists of library groups and items as one XmlSerializer root named "Object". Each
 * list is written as repeated Groups or Items elements with no wrapping element.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using Galdario.Persistance;

namespace Galdario.WebBridge
{
    [XmlRoot("Object")]
    [Serializable]
    public class LibraryInfoWrapper
    {
        [XmlElement("Groups")]     
        public List<LibraryGroupInfo> Groups { get; set; }

        [XmlElement("Items")]
        public List<LibraryItemInfo> Items { get; set; }

        public LibraryInfoWrapper(List<LibraryGroupInfo> groups, List<LibraryItemInfo> items)
        {
            Items = items;
            Groups = groups;
        }
        /// <summary>
        /// Used by XmlSerializer; both lists stay null until they are set.
        /// </summary>
        public LibraryInfoWrapper()
        {
        }


    }
}
