// Stand-in for Eto.Forms: only the members that Galdario calls, handing on to Windows Forms.
namespace Eto.Forms
{
    public class Form
    {
        private Control content;

        internal System.Windows.Forms.Form WindowsForm { get; } = new System.Windows.Forms.Form();

        public string Title
        {
            get { return this.WindowsForm.Text; }
            set { this.WindowsForm.Text = value; }
        }

        public Control Content
        {
            get { return this.content; }
            set
            {
                this.content = value;
                // A null value throws here, whereas Eto accepts a null Content.
                value.WindowsControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.WindowsForm.Controls.Clear();
                this.WindowsForm.Controls.Add(value.WindowsControl);
            }
        }
    }
}
