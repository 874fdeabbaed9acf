/*
 * Shows one value of a general table. InitDialog must be called after FieldName, FieldID,
 * FieldType and MainFrame are set. It asks the main form's current collection for the books
 * holding that value, then fills the caption, heading, picture and book list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    // A value of a general table (author, genre, publisher, serie, tag) with its picture and the books that have it.
    public class SetValues : Form
    {
        /// <summary>
        /// Indexed by FieldType, so only 0 to 4 are valid and any other value throws outside the
        /// try. Each name is a key into the main form's ImageList3, and a key that list lacks gives
        /// no picture.
        /// </summary>
        private static readonly String[] Pictures = { "noPic.gif", "bookmark.png", "bookmark.png", "serie.jpg", "tagcloud.jpg" };

        private PictureBox pictureBox1;
        private Label label1;
        private ListBox listBox1;
        private Button button1;

        public String FieldName { get; set; }
        public String TableName { get; set; }
        public int FieldType { get; set; }
        public long FieldID { get; set; }
        public Form1 MainFrame { get; set; }

        public SetValues()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pictureBox1 = new PictureBox();
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Size = new Size(64, 64);
            this.label1 = new Label();
            this.label1.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Bold);
            this.label1.Location = new Point(90, 12);
            this.label1.Size = new Size(250, 40);
            this.listBox1 = new ListBox();
            this.listBox1.Location = new Point(12, 85);
            this.listBox1.Size = new Size(330, 180);
            this.button1 = new Button();
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(137, 272);
            this.button1.Size = new Size(80, 23);
            this.button1.Text = "OK";
            this.Controls.AddRange(new Control[] { this.pictureBox1, this.label1, this.listBox1, this.button1 });
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(354, 305);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        // shows the value's name, picture and books; false when they cannot be read
        public bool InitDialog(String name)
        {
            DataTable books;
            try
            {
                books = this.MainFrame.CurrentCollection.GetBooksByValue(this.FieldName, this.FieldID);
            }
            catch (Exception e)
            {
                // Any failure, including an unset MainFrame, ends here before the caption or list
                // is touched.
                MessageBox.Show("Unable to read the books of " + name + "\n" + e.Message);
                return false;
            }
            this.Text = name;
            this.label1.Text = name;
            this.pictureBox1.Image = this.MainFrame.ImageList3.Images[Pictures[this.FieldType]];
            foreach (DataRow r in books.Rows)
            {
                this.listBox1.Items.Add((String)r["title"]);
            }
            return true;
        }
    }
}
