// Stand-in for Eto.Forms: only the members that Galdario calls, handing on to Windows Forms.
namespace Eto.Forms
{
    public abstract class Control
    {
        internal abstract System.Windows.Forms.Control WindowsControl { get; }
    }
}
