using System.Windows.Forms;

namespace TalsaTro
{
    public class AddBookWeb : Form
    {
        public Form1 MainFrame { get; set; }
    }
}
