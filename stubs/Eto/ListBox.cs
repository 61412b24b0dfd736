// Stand-in for Eto.Forms: only the members that Galdario calls, handing on to Windows Forms.
using System.Collections;

namespace Eto.Forms
{
    public class ListBox : Control
    {
        private readonly System.Windows.Forms.ListBox listBox = new System.Windows.Forms.ListBox();

        internal override System.Windows.Forms.Control WindowsControl
        {
            get { return this.listBox; }
        }

        public IList Items
        {
            get { return this.listBox.Items; }
        }
    }
}
