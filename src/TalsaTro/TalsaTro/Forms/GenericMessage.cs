/*
 * Lays out a fixed-size dialog in code; Enter and Escape act as OK and Cancel, closing it with the
 * matching DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    // A question with OK and Cancel; the caller sets Text and label1.
    public class GenericMessage : Form
    {
        public Label label1;
        private Button button1;
        private Button button2;

        public GenericMessage()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Size = new Size(330, 48);
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(90, 68);
            this.button1.Size = new Size(80, 23);
            this.button1.Text = "OK";
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(185, 68);
            this.button2.Size = new Size(80, 23);
            this.button2.Text = "Cancel";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(354, 103);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
