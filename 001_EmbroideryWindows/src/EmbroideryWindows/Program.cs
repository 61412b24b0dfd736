/*
 * Starts the program by handing GaldarioFront an Eto application built for the detected platform.
 */
using Galdario.Front;
using Eto;

namespace Galdario.Front.Windows
{
    public class Program
	{
        [System.STAThreadAttribute]
        public static void Main(string[] args)
		{
            new GaldarioFront(new Eto.Forms.Application(Platform.Detect));
        }
    }
}
