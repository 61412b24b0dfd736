// Stand-in for Eto.Forms: only the members that Galdario calls, handing on to Windows Forms.
namespace Eto
{
    public class Platform
    {
        public static Platform Detect
        {
            get { return new Platform(); }
        }
    }
}
