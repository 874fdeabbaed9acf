using System.Windows.Forms;

namespace TalsaTro
{
    // The bookshelf: a double-buffered ListView, so that owner drawing does not flicker.
    public class DBListView : ListView
    {
        public DBListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
