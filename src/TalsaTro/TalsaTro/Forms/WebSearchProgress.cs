using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    // A small window with a progress bar, shown while a long task runs; the caller sets Text and steps the bar.
    public class WebSearchProgress : Form
    {
        private ProgressBar progressBar1;

        public WebSearchProgress()
        {
            this.progressBar1 = new ProgressBar();
            this.progressBar1.Location = new Point(12, 12);
            this.progressBar1.Size = new Size(330, 20);
            this.ClientSize = new Size(354, 44);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        public ProgressBar getProgressBar()
        {
            return this.progressBar1;
        }
    }
}
