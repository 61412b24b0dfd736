/*
 * Entry point that creates an Eto application for the detected platform and passes it to
 * GaldarioFront with a "Controller" path.
 */
using System;
using System.IO;
using Galdario.Persistance;
using Eto;
using Eto.Forms;

namespace Galdario.Front.Mac {
    public class Program {
        [STAThread]
        public static void Main(string[] args)
        {
	       // Appends "Controller" to the path returned by FileIOWrapper.GetExecutablePath.
	       var filePath =Path.Combine(FileIOWrapper.GetExecutablePath(),"Controller");
          new GaldarioFront(new Application(Platform.Detect), filePath);
        }
    }
}
