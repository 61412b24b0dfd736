/*
 * Checks the round trips of the persistence and WebBridge types. Projects go through the encrypted
 * string, group and item trees through SaveProperty XML, node XML through Base64, and the library
 * wrapper through XmlSerializer. The tests also fix how ControllerInfo counts nodes per type and
 * in total. The last test covers inputs that must give null.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Galdario.Common;
using Galdario.Persistance;
using Galdario.WebBridge;
using Xunit;

namespace Galdario.Tests
{
    public class WebBridgeTests
    {
        /*****************************************************************************************
         * MakeController()
         *****************************************************************************************/
        private static ControllerInfo MakeController(string name, string board, params string[] nodeTypes)
        {
            // Adds each node type once per occurrence, with an ID of the type name plus "ID"; for
            // example, "Pump" gives "PumpID".
            ControllerInfo controller = new ControllerInfo { Name = name, ArduinoBoard = board };
            foreach (string nodeType in nodeTypes)
            {
                controller.AddNodeCount(nodeType, nodeType + "ID");
            }
            return controller;
        }

        [Fact]
        public void ProjectInfoSurvivesEncryptedString()
        {
            ProjectInfo project = new ProjectInfo { Name = "Greenhouse", SoftwareVersion = "1.0" };
            // Pump appears twice and Sensor once, so this controller must load back with 3 nodes
            // in two types, counted 2 and 1.
            project.ControllerInfo.Add(MakeController("Watering", "Uno", "Pump", "Pump", "Sensor"));
            project.ControllerInfo.Add(MakeController("Lights", "Mega", "Lamp"));

            string encryptedString = project.ToEncryptedString();
            ProjectInfo loaded = ProjectInfo.GetFromEncryptedString(encryptedString);

            // The project name must not appear in the decoded bytes, which shows that the payload
            // is encrypted and not only Base64-encoded.
            Assert.DoesNotContain("Greenhouse", Encoding.UTF8.GetString(Convert.FromBase64String(encryptedString)));
            // Requires each call to produce a new string, so equal projects cannot be recognised
            // by their encrypted text.
            Assert.NotEqual(encryptedString, project.ToEncryptedString());
            Assert.Equal("Greenhouse", loaded.Name);
            Assert.Equal(new[] { "Watering", "Lights" }, loaded.ControllerInfo.Select(o => o.Name));
            Assert.Equal(new[] { "Uno", "Mega" }, loaded.ControllerInfo.Select(o => o.ArduinoBoard));
            Assert.Equal(3, loaded.ControllerInfo[0].NodeCount);
            // Counts follow the order in which each type first appears: Pump 2, Sensor 1.
            Assert.Equal(new[] { 2, 1 }, loaded.ControllerInfo[0].NodeTypeInfo.Select(o => o.NodeCount));
            Assert.Equal("PumpID", loaded.ControllerInfo[0].NodeTypeInfo[0].DefinitionID);
        }

        [Fact]
        public void AddNodeCountCountsPerTypeAndInAll()
        {
            // The order Pump, Sensor, Pump checks that the repeated Pump raises its existing entry
            // to 2 instead of adding a third entry, while NodeCount totals all three.
            ControllerInfo controller = MakeController("Watering", "Uno", "Pump", "Sensor", "Pump");

            Assert.Equal(3, controller.NodeCount);
            Assert.Equal(new[] { "Pump", "Sensor" }, controller.NodeTypeInfo.Select(o => o.NodeType));
            Assert.Equal(new[] { 2, 1 }, controller.NodeTypeInfo.Select(o => o.NodeCount));
        }

        [Fact]
        public void LibraryGroupInfoTreeSurvivesXml()
        {
            LibraryGroupInfo child = new LibraryGroupInfo { ID = 2, Name = "Sensors" };
            // NodeXMLSave holds markup with quotes, to check that it survives being stored inside
            // the group's XML.
            child.Items.Add(new LibraryItemInfo { ID = 20, Name = "Thermometer", NodeXMLSave = "<Node a=\"1\" />" });
            LibraryGroupInfo root = new LibraryGroupInfo { ID = 1, Name = "All", Description = "Every node" };
            root.Items.Add(new LibraryItemInfo { ID = 10, Name = "Pump" });
            root.ChildGroups.Add(child);

            string xml = root.ToSaveProperty("Group").ToXML();
            LibraryGroupInfo loaded = SaveableEntityFactory.LoadEntityFromSaveProperty<LibraryGroupInfo>(SaveableEntityFactory.GetSavePropertyFromXML(xml)) as LibraryGroupInfo;

            Assert.Equal("Every node", loaded.Description);
            Assert.Equal("Pump", loaded.Items.Single().Name);
            // ParentID is never set on the items or on the child group. These asserts therefore
            // require loading to take it from the enclosing group's ID: 1 for the root's item and
            // child group, and 2 for the child's item.
            Assert.Equal(1, loaded.Items.Single().ParentID);
            LibraryGroupInfo loadedChild = loaded.ChildGroups.Single();
            Assert.Equal("Sensors", loadedChild.Name);
            Assert.Equal(1, loadedChild.ParentID);
            Assert.Equal("<Node a=\"1\" />", loadedChild.Items.Single().NodeXMLSave);
            Assert.Equal(2, loadedChild.Items.Single().ParentID);
        }

        [Fact]
        public void LibraryGroupIDInfoTreeSurvivesXml()
        {
            // Here ParentID is set explicitly, and the asserts check that it comes back exactly as
            // written.
            LibraryGroupIDInfo child = new LibraryGroupIDInfo { ID = 2, ParentID = 1, Hash = "b" };
            child.Items.Add(new LibraryItemIDInfo { ID = 20, ParentID = 2, Hash = "c" });
            LibraryGroupIDInfo root = new LibraryGroupIDInfo { ID = 1, Hash = "a" };
            root.ChildGroups.Add(child);

            string xml = root.ToSaveProperty("Group").ToXML();
            LibraryGroupIDInfo loaded = SaveableEntityFactory.LoadEntityFromSaveProperty<LibraryGroupIDInfo>(SaveableEntityFactory.GetSavePropertyFromXML(xml)) as LibraryGroupIDInfo;

            Assert.Equal("a", loaded.Hash);
            // The root has no items, so Items must load back as an empty list; a null list would
            // fail Assert.Empty.
            Assert.Empty(loaded.Items);
            LibraryGroupIDInfo loadedChild = loaded.ChildGroups.Single();
            Assert.Equal(new[] { 2, 1 }, new[] { loadedChild.ID, loadedChild.ParentID });
            LibraryItemIDInfo loadedItem = loadedChild.Items.Single();
            Assert.Equal(new[] { 20, 2 }, new[] { loadedItem.ID, loadedItem.ParentID });
            Assert.Equal("c", loadedItem.Hash);
        }

        [Fact]
        public void Base64KeepsNonAsciiXml()
        {
            // Accented and non-ASCII characters check that the Base64 conversion keeps every
            // character through its text encoding.
            string xml = "<Node Name=\"Température ✓\" />";

            Assert.Equal(xml, LibraryItemInfo.Base64ToXml(LibraryItemInfo.XmlToBase64(xml)));
        }

        [Fact]
        public void LibraryInfoWrapperSurvivesXmlSerializer()
        {
            LibraryGroupInfo group = new LibraryGroupInfo { ID = 1, Name = "All" };
            group.ChildGroups.Add(new LibraryGroupInfo { ID = 2, Name = "Sensors" });
            // A wrapper with one group list and one item list; the group nested inside the group
            // must also survive serialization.
            LibraryInfoWrapper wrapper = new LibraryInfoWrapper(new[] { group }.ToList(), new[] { new LibraryItemInfo { ID = 10, Name = "Pump" } }.ToList());
            XmlSerializer serializer = new XmlSerializer(typeof(LibraryInfoWrapper));
            StringWriter writer = new StringWriter();

            serializer.Serialize(writer, wrapper);
            LibraryInfoWrapper loaded = (LibraryInfoWrapper)serializer.Deserialize(new StringReader(writer.ToString()));

            // The root element is named Object rather than after the class, so anything reading
            // serialized wrappers must expect that name.
            Assert.Equal("Object", XElement.Parse(writer.ToString()).Name.LocalName);
            Assert.Equal("Sensors", loaded.Groups.Single().ChildGroups.Single().Name);
            Assert.Equal("Pump", loaded.Items.Single().Name);
        }

        [Fact]
        public void BadInputGivesNull()
        {
            // Encrypts the XML of a ProjectInfo node with no children, <ProjectInfo />, using
            // these three strings; GetFromEncryptedString is expected to return null for it.
            string emptyProject = new StringEncrypter("PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "IV_PLACEHOLDER__").Encrypt(new SaveProperty("ProjectInfo").ToXML());

            // Text that is not XML gives null instead of throwing.
            Assert.Null(SaveableEntityFactory.GetSavePropertyFromXML("not xml"));
            Assert.Null(ProjectInfo.GetFromEncryptedString(emptyProject));
        }
    }
}
