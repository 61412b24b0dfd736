/*
 * Shows the controllers saved as XML files in a folder as a list in a single window. The
 * constructor loads the files through LoadControllers and writes each controller as one line:
 * name, board and node count, separated by two spaces. It then hands the filled ListBox to
 * Application.Run as the form's content, so the constructor returns only after the window closes.
 * The one-argument constructor reads the Controller folder under the executable's base directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eto.Forms;
using Galdario.Persistance;
using Galdario.WebBridge;

namespace Galdario.Front
{
    public class GaldarioFront
    {
        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public GaldarioFront(Application application) : this(application, Path.Combine(FileIOWrapper.GetExecutablePath(), "Controller"))
        {
        }

        public GaldarioFront(Application application, string filePath)
        {
            ListBox controllerList = new ListBox();
            foreach (ControllerInfo controller in LoadControllers(filePath))
            {
                controllerList.Items.Add(string.Format("{0}  {1}  {2}", controller.Name, controller.ArduinoBoard, controller.NodeCount));
            }
            application.Run(new Form { Title = "Galdario", Content = controllerList });
        }

        /*****************************************************************************************
         * LoadControllers()
         *****************************************************************************************/
        public static List<ControllerInfo> LoadControllers(string filePath)
        {
            // Creates the folder if it is missing, so a first run lists nothing instead of
            // GetFiles throwing DirectoryNotFoundException.
            Directory.CreateDirectory(filePath);
            List<ControllerInfo> controllers = new List<ControllerInfo>();
            // Sorting by full path gives a fixed order, with a.xml before b.xml, which GetFiles
            // alone does not promise.
            foreach (string file in Directory.GetFiles(filePath, "*.xml").OrderBy(o => o))
            {
                SaveProperty saveProperty = SaveableEntityFactory.GetSavePropertyFromXML(File.ReadAllText(file));
                // A file that is not well-formed XML parses to null and is skipped rather than
                // stopping the load.
                if (saveProperty != null)
                {
                    controllers.Add(SaveableEntityFactory.LoadEntityFromSaveProperty<ControllerInfo>(saveProperty) as ControllerInfo);
                }
            }
            return controllers;
        }
    }
}
