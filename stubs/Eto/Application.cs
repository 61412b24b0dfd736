// Stand-in for Eto.Forms: only the members that Galdario calls, handing on to Windows Forms.
namespace Eto.Forms
{
    /// <summary>
    /// The constructor ignores platform, unlike Eto, which initializes it.
    /// </summary>
    public class Application
    {
        /*****************************************************************************************
         * Constructor
         *****************************************************************************************/
        public Application(Platform platform)
        {
        }

        /*****************************************************************************************
         * Run()
         *****************************************************************************************/
        public void Run(Form form)
        {
            System.Windows.Forms.Application.Run(form.WindowsForm);
        }
    }
}
