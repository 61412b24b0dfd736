/*
 * Reads a project from the XML file named by the first argument and prints its encrypted string.
 * It then decrypts that string into a new ProjectInfo and prints the project name and each
 * controller's name, board and node count, so the output shows what the round trip kept.
 */
using System;
using System.IO;
using Galdario.Persistance;
using Galdario.WebBridge;

namespace Galdario.WebBridge.Example
{
    public class Program
    {
        /*****************************************************************************************
         * Main()
         *****************************************************************************************/
        public static void Main(string[] args)
        {
            // Throws IndexOutOfRangeException when no argument is given; a file that is not XML
            // gives null here.
            SaveProperty saveProperty = SaveableEntityFactory.GetSavePropertyFromXML(File.ReadAllText(args[0]));
            ProjectInfo project = SaveableEntityFactory.LoadEntityFromSaveProperty<ProjectInfo>(saveProperty) as ProjectInfo;

            string encryptedString = project.ToEncryptedString();
            Console.WriteLine(encryptedString);

            ProjectInfo readProject = ProjectInfo.GetFromEncryptedString(encryptedString);
            Console.WriteLine("Project: {0}", readProject.Name);
            foreach (ControllerInfo controller in readProject.ControllerInfo)
            {
                Console.WriteLine("Controller: {0}, board {1}, {2} nodes", controller.Name, controller.ArduinoBoard, controller.NodeCount);
            }
        }
    }
}
