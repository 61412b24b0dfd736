/*
 * Tests how controllers are loaded from a folder, using a fresh temp path per test class instance,
 * which xUnit creates for each test. One test writes two controllers through ToSaveProperty and
 * ToXML, adds a hand-written file and checks all three results in order. The other covers a
 * missing folder and a file that is not XML.
 */
using System;
using System.IO;
using System.Linq;
using Galdario.Front;
using Galdario.WebBridge;
using Xunit;

namespace Galdario.Tests
{
    public class GaldarioFrontTests
    {
        /// <summary>
        /// Not created by the constructor: the first test creates it, and the second relies on
        /// LoadControllers to do so.
        /// </summary>
        private readonly string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Controller");

        /*****************************************************************************************
         * SaveController()
         *****************************************************************************************/
        private void SaveController(string fileName, string name, string board, int nodeCount)
        {
            ControllerInfo controller = new ControllerInfo { Name = name, ArduinoBoard = board, NodeCount = nodeCount };
            File.WriteAllText(Path.Combine(this.filePath, fileName), controller.ToSaveProperty("Controller").ToXML());
        }

        [Fact]
        public void LoadControllersReadsEachControllerFile()
        {
            // Must come first, because SaveController writes into the folder without creating it.
            Directory.CreateDirectory(this.filePath);
            this.SaveController("a.xml", "Watering", "Uno", 3);
            this.SaveController("b.xml", "Lights", "Mega", 5);
            // Written without a board or node count. The file sorts last as c.xml, so index 2 in
            // the results below is this file.
            File.WriteAllText(Path.Combine(this.filePath, "c.xml"), "<Controller><HardwareTargetType>Arduino</HardwareTargetType><Name>NoBoard</Name></Controller>");

            var controllers = GaldarioFront.LoadControllers(this.filePath);

            Assert.Equal(new[] { "Watering", "Lights", null }, controllers.Select(o => o.Name));
            Assert.Equal(new[] { "Uno", "Mega", null }, controllers.Select(o => o.ArduinoBoard));
            Assert.Equal(new[] { 3, 5, 0 }, controllers.Select(o => o.NodeCount));
            Assert.Equal("Arduino", controllers[2].HardwareTargetType);
        }

        [Fact]
        public void LoadControllersCreatesMissingFolderAndSkipsTextThatIsNotXml()
        {
            // Called before the folder exists: the result is empty, and the next assert checks
            // that the folder was created.
            Assert.Empty(GaldarioFront.LoadControllers(this.filePath));
            Assert.True(Directory.Exists(this.filePath));

            // Not well-formed XML, so the parser gives null and the file is skipped; the load does
            // not fail.
            File.WriteAllText(Path.Combine(this.filePath, "broken.xml"), "not xml");

            Assert.Empty(GaldarioFront.LoadControllers(this.filePath));
        }
    }
}
