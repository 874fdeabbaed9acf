/*
 * Builds a fixed-size dialog in code that shows the program's name and its assembly version, and
 * closes through its one OK button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TalsaTro
{
    // The program's name and version.
    public class About : Form
    {
        private Label label1;
        private Button button1;

        public About()
        {
            this.label1 = new Label();
            this.label1.Location = new Point(12, 12);
            this.label1.Size = new Size(260, 50);
            this.label1.Text = "TalsaTro\nBook collection manager\nVersion " + Assembly.GetExecutingAssembly().GetName().Version;
            this.button1 = new Button();
            // Setting DialogResult makes a click close the form when it is shown with ShowDialog,
            // and AcceptButton below lets Enter do the same.
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(102, 70);
            this.button1.Size = new Size(80, 23);
            this.button1.Text = "OK";
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(284, 105);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About TalsaTro";
        }
    }
}
