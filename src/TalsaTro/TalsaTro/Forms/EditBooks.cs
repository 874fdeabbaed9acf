/*
 * Edits one book's fields in a fixed-size dialog whose rows AddRow stacks from top to bottom.
 * InitDialog must run first: it keeps the main form and fills the author, genre, tag, publisher
 * and serie choices from the collection's tot_ tables. LoadBookValues then fills in an existing
 * book; it is skipped for a new one. Authors, genres and tags are taken from the checked entries
 * plus the names typed beside them. On OK the fields go into a Book, which is added to the
 * collection or updated in it, and the bookshelf view is told.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace TalsaTro
{
    // New Book and Edit Book: every field of a book; authors, genres and tags are checked in their
    // general table or typed as new names ("; " between them), publisher and serie chosen or typed.
    public class EditBooks : Form
    {
        private Form1 mainFrame;
        private Book book;
        /// <summary>
        /// Cover image bytes: those of the loaded book, or the PNG bytes made by LoadCover; they
        /// are put into the book on OK.
        /// </summary>
        private byte[] cover;

        private TextBox textBox1;
        private CheckedListBox checkedListBox1, checkedListBox2, checkedListBox3;
        private TextBox textBox2, textBox3, textBox4;
        private ComboBox comboBox1, comboBox2, comboBox3;
        private TextBox textBox5, textBox6, textBox7, textBox8;
        private PictureBox pictureBox1;
        private Button button1, button2, button3;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// The y of the next row. AddRow moves it down, and InitializeComponent places the OK and
        /// Cancel buttons and sizes the form from its last value.
        /// </summary>
        private int rowTop = 12;

        public EditBooks()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Puts a 90 px label at x 12 and the control, 260 px wide, at x 105 on the current row,
        /// then moves rowTop down by the height plus 6. Title at 12 gives the Authors list the row
        /// at 38, and that 64 px list puts New authors at 108.
        /// </summary>
        private T AddRow<T>(String label, T control, int height) where T : Control
        {
            Label l = new Label();
            l.Text = label;
            l.Location = new Point(12, this.rowTop + 3);
            l.Size = new Size(90, 15);
            control.Location = new Point(105, this.rowTop);
            control.Size = new Size(260, height);
            this.Controls.Add(l);
            this.Controls.Add(control);
            this.rowTop += height + 6;
            return control;
        }

        /// <summary>
        /// The rating combo holds 11 items, 0, 0.5 … 5, so its index counts half stars; it is owner
        /// drawn by comboBox3_DrawItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.textBox1 = this.AddRow("Title", new TextBox(), 20);
            this.checkedListBox1 = this.AddRow("Authors", new CheckedListBox(), 64);
            this.textBox2 = this.AddRow("New authors", new TextBox(), 20);
            this.checkedListBox2 = this.AddRow("Genres", new CheckedListBox(), 64);
            this.textBox3 = this.AddRow("New genres", new TextBox(), 20);
            this.checkedListBox3 = this.AddRow("Tags", new CheckedListBox(), 64);
            this.textBox4 = this.AddRow("New tags", new TextBox(), 20);
            this.comboBox1 = this.AddRow("Publisher", new ComboBox(), 21);
            this.comboBox2 = this.AddRow("Serie", new ComboBox(), 21);
            this.textBox5 = this.AddRow("Language", new TextBox(), 20);
            this.textBox6 = this.AddRow("Format", new TextBox(), 20);
            this.comboBox3 = this.AddRow("Rating", new ComboBox(), 21);
            this.textBox7 = this.AddRow("ISBN-10", new TextBox(), 20);
            this.textBox8 = this.AddRow("ISBN-13", new TextBox(), 20);
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBox3.ItemHeight = 16;
            this.comboBox3.DrawItem += this.comboBox3_DrawItem;
            for (int i = 0; i <= 10; i++)
            {
                this.comboBox3.Items.Add((i * 0.5).ToString());
            }
            this.comboBox3.SelectedIndex = 0;

            this.pictureBox1 = new PictureBox();
            this.pictureBox1.Location = new Point(380, 12);
            this.pictureBox1.Size = new Size(120, 160);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.button3 = new Button();
            this.button3.Location = new Point(380, 178);
            this.button3.Size = new Size(120, 23);
            this.button3.Text = "Load Cover...";
            this.button3.Click += this.button3_Click;
            this.openFileDialog1 = new OpenFileDialog();
            this.openFileDialog1.Filter = "Images (*.jpg;*.jpeg;*.png;*.gif;*.bmp)|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
            this.openFileDialog1.FileOk += this.openFileDialog1_FileOk;

            this.button1 = new Button();
            this.button1.Location = new Point(160, this.rowTop + 6);
            this.button1.Size = new Size(90, 23);
            this.button1.Text = "OK";
            this.button1.Click += this.button1_Click;
            this.button2 = new Button();
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(270, this.rowTop + 6);
            this.button2.Size = new Size(90, 23);
            this.button2.Text = "Cancel";
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.CancelButton = this.button2;
            this.ClientSize = new Size(515, this.rowTop + 40);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Book";
            this.ResumeLayout(false);
        }

        // fills the choices from the collection's general tables; false when they cannot be had
        public bool InitDialog(Form1 mainFrame)
        {
            this.mainFrame = mainFrame;
            DataSet ds = mainFrame.CurrentCollection.CollectionDataSet;
            // Without a tot_authors table nothing is filled and false is returned.
            if (!ds.Tables.Contains("tot_authors"))
            {
                return false;
            }
            FillChoices(this.checkedListBox1.Items, ds.Tables["tot_authors"]);
            FillChoices(this.checkedListBox2.Items, ds.Tables["tot_genres"]);
            FillChoices(this.checkedListBox3.Items, ds.Tables["tot_tags"]);
            FillChoices(this.comboBox1.Items, ds.Tables["tot_publishers"]);
            FillChoices(this.comboBox2.Items, ds.Tables["tot_series"]);
            this.pictureBox1.Image = mainFrame.ImageList1.Images["cover2.jpg"];
            return true;
        }

        /// <summary>
        /// Adds column 1, the name, of each row in table order. The id is not kept, so choices are
        /// matched by name.
        /// </summary>
        private static void FillChoices(System.Collections.IList items, DataTable table)
        {
            foreach (DataRow r in table.Rows)
            {
                items.Add((String)r[1]);
            }
        }

        public void LoadBookValues(String id)
        {
            // A null book leaves this.book null, so OK later saves the fields as a new book.
            this.book = this.mainFrame.CurrentCollection.GetBookFromDatabase(Convert.ToInt64(id));
            if (this.book == null)
            {
                return;
            }
            this.textBox1.Text = this.book.Title;
            // Only names already in a list get checked.
            CheckNames(this.checkedListBox1, this.book.Authors);
            CheckNames(this.checkedListBox2, this.book.Genres);
            CheckNames(this.checkedListBox3, this.book.Tags);
            this.comboBox1.Text = this.book.Publisher;
            this.comboBox2.Text = this.book.Serie;
            this.textBox5.Text = this.book.Language;
            this.textBox6.Text = this.book.Format;
            // The rating is a half-star count used as the index: 7 selects 3.5.
            this.comboBox3.SelectedIndex = this.book.Rating;
            this.textBox7.Text = this.book.Isbn10;
            this.textBox8.Text = this.book.Isbn13;
            this.cover = this.book.Cover;
            if (this.cover != null)
            {
                this.pictureBox1.Image = Image.FromStream(new MemoryStream(this.cover));
            }
        }

        private static void CheckNames(CheckedListBox list, List<String> names)
        {
            foreach (String name in names)
            {
                int i = list.Items.IndexOf(name);
                if (i >= 0)
                {
                    list.SetItemChecked(i, true);
                }
            }
        }

        /// <summary>
        /// Returns the checked names first, then each piece of the typed text split at ';' after
        /// Module1.TrimText. Pieces that are then empty, and names already listed, are skipped.
        /// With Ann checked, 'Ann; Bob;' gives Ann, Bob.
        /// </summary>
        private static List<String> ChosenNames(CheckedListBox list, TextBox newNames)
        {
            List<String> names = new List<String>();
            foreach (object item in list.CheckedItems)
            {
                names.Add((String)item);
            }
            foreach (String n in newNames.Text.Split(';'))
            {
                if (Module1.TrimText(n).Length > 0 && !names.Contains(Module1.TrimText(n)))
                {
                    names.Add(Module1.TrimText(n));
                }
            }
            return names;
        }

        private void comboBox3_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                // Draws the ImageList2 image with the item's own index, 100 px wide, then the
                // rating text 106 px in. mainFrame must already be set by InitDialog.
                e.Graphics.DrawImage(this.mainFrame.ImageList2.Images[e.Index], e.Bounds.X + 2, e.Bounds.Y, 100, e.Bounds.Height);
                e.Graphics.DrawString((String)this.comboBox3.Items[e.Index], e.Font, Brushes.Black, e.Bounds.X + 106, e.Bounds.Y + 1);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.ShowDialog();
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs only when a file is picked; cancelling the dialog leaves the cover as it was.
            this.LoadCover(this.openFileDialog1.FileName);
        }

        /// <summary>
        /// Copies the file's image into a new Bitmap and saves it as PNG, so the cover bytes are
        /// PNG whatever the file's format. The using blocks dispose the image read from the file,
        /// which releases the file. The picture box then shows an image read back from those bytes.
        /// </summary>
        public void LoadCover(String fileName)
        {
            MemoryStream ms = new MemoryStream();
            using (Image img = Image.FromFile(fileName))
            using (Bitmap bmp = new Bitmap(img))
            {
                bmp.Save(ms, ImageFormat.Png);
            }
            this.cover = ms.ToArray();
            this.pictureBox1.Image = Image.FromStream(new MemoryStream(this.cover));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // An empty title keeps the dialog open.
            if (Module1.TrimText(this.textBox1.Text).Length == 0)
            {
                MessageBox.Show("Please type the title of the book");
                return;
            }
            // isNew is true when LoadBookValues was not called or found no book.
            bool isNew = (this.book == null);
            Book b = isNew ? new Book() : this.book;
            b.Title = Module1.TrimText(this.textBox1.Text);
            b.Authors = ChosenNames(this.checkedListBox1, this.textBox2);
            b.Genres = ChosenNames(this.checkedListBox2, this.textBox3);
            b.Tags = ChosenNames(this.checkedListBox3, this.textBox4);
            b.Publisher = Module1.TrimText(this.comboBox1.Text);
            b.Serie = Module1.TrimText(this.comboBox2.Text);
            b.Language = Module1.TrimText(this.textBox5.Text);
            b.Format = Module1.TrimText(this.textBox6.Text);
            b.Rating = this.comboBox3.SelectedIndex;
            b.Isbn10 = Module1.TrimText(this.textBox7.Text);
            b.Isbn13 = Module1.TrimText(this.textBox8.Text);
            b.Cover = this.cover;
            Collection coll = this.mainFrame.CurrentCollection;
            if (isNew)
            {
                coll.NewBook = b;
                // The sort column is encoded with its direction: ascending gives column + 2 and
                // descending gives -2 - column. Column 0 gives 2 or -2, and column 3 gives 5 or
                // -5.
                int sortcol = this.mainFrame.ViewSortingOrder ? this.mainFrame.ViewSortingColumn + 2 : -2 - this.mainFrame.ViewSortingColumn;
                // AddNewBookToDatabase returns a string; the book is added to the view only for a
                // result other than "-1".
                if (String.Compare(coll.AddNewBookToDatabase(sortcol), "-1") != 0)
                {
                    this.mainFrame.AddBookToView();
                }
            }
            else if (coll.UpdateBookInDatabase(b))
            {
                this.mainFrame.EditBookToView();
            }
            // Set after either branch, so the dialog closes with OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
