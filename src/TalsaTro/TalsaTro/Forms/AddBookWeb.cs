/*
 * A dialog that looks books up in Google Books and adds the chosen one to the main form's current
 * collection. A search fills volumes and the list box in the same order, so the list box index
 * picks the volume; choosing an entry loads its Google thumbnail as the cover. The cover button
 * can replace that cover with an image found through a Bing image search, and the add button
 * builds a Book from the chosen volume and saves it with that cover. MainFrame must be set before
 * any search, since it supplies the service keys, the collection and the sorting state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Bing;
using Newtonsoft.Json.Linq;

namespace TalsaTro
{
    // Add Book From Web: an ISBN or words asked to Google Books; the chosen book is added to the collection
    // with its data and a cover, its Google thumbnail or an image chosen from a Bing image search.
    public class AddBookWeb : Form
    {
        /// <summary>
        /// {0} is the escaped query and {1} a Google key.
        /// </summary>
        private const String GoogleBooks = "http://www.googleapis.com/books/v1/volumes?q={0}&key={1}";
        private const String BingRoot = "http://api.datamarket.azure.com/Bing/Search/";

        private TextBox textBox1;
        private ListBox listBox1;
        private PictureBox pictureBox1;
        private Button button1, button2, button3, button4;
        /// <summary>
        /// Entry i of listBox1 is volumes[i]; Info relies on this.
        /// </summary>
        private List<JToken> volumes = new List<JToken>();
        /// <summary>
        /// The cover saved with the book: the thumbnail of the chosen entry, or the image last
        /// chosen from Bing.
        /// </summary>
        private Image cover;
        private readonly Random random = new Random();

        public Form1 MainFrame { get; set; }

        public AddBookWeb()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The button is added to the form's controls here; a null handler adds nothing, as for the
        /// Close button.
        /// </summary>
        private Button NewButton(String text, int x, int y, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(100, 23);
            b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Enter runs the search (AcceptButton) and Esc closes through the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label label1 = new Label();
            label1.Text = "ISBN or words:";
            label1.Location = new Point(12, 15);
            label1.Size = new Size(90, 15);
            this.textBox1 = new TextBox();
            this.textBox1.Location = new Point(105, 12);
            this.textBox1.Size = new Size(330, 20);
            this.listBox1 = new ListBox();
            this.listBox1.Location = new Point(12, 42);
            this.listBox1.Size = new Size(423, 200);
            this.listBox1.SelectedIndexChanged += this.listBox1_SelectedIndexChanged;
            this.pictureBox1 = new PictureBox();
            this.pictureBox1.Location = new Point(445, 42);
            this.pictureBox1.Size = new Size(100, 150);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.AddRange(new Control[] { label1, this.textBox1, this.listBox1, this.pictureBox1 });
            this.button1 = this.NewButton("Search", 445, 11, this.button1_Click);
            this.button2 = this.NewButton("Cover...", 445, 200, this.button2_Click);
            this.button3 = this.NewButton("Add Book", 170, 252, this.button3_Click);
            this.button4 = this.NewButton("Close", 290, 252, null);
            this.button4.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.button1;
            this.CancelButton = this.button4;
            this.ClientSize = new Size(557, 287);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Book From Web";
            this.ResumeLayout(false);
        }

        // a key of the service, after the keys have been had from the key service; null, told to the user, when they cannot
        private String GetKey(String service)
        {
            // "goo" takes a Google key and any other service a Bing key; a key is drawn at random
            // from the list.
            if (!this.MainFrame.CheckKeyValid(service))
            {
                MessageBox.Show("The keys of the web search services could not be had from the TalsaTro server");
                return null;
            }
            List<String> keys = (service == "goo") ? this.MainFrame.GoogleKeys : this.MainFrame.BingKeys;
            return keys[this.random.Next(keys.Count)];
        }

        /// <summary>
        /// A missing name gives "", an array is joined with ", " (["A", "B"] gives "A, B"),
        /// anything else is cast to text.
        /// </summary>
        private static String Value(JToken token, String name)
        {
            JToken v = token[name];
            return v == null ? "" : v.Type == JTokenType.Array ? String.Join(", ", v.ToObject<String[]>()) : (String)v;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            String text = Module1.TrimText(this.textBox1.Text);
            if (text.Length == 0)
            {
                return;
            }
            String key = this.GetKey("goo");
            if (key == null)
            {
                return;
            }
            // With hyphens and spaces removed, 10 or 13 characters whose all but last are digits
            // count as an ISBN, as the last can be an X: "0-306-40615-2" becomes the query
            // "isbn:0306406152". Any other text is sent as words.
            String isbn = text.Replace("-", "").Replace(" ", "");
            long digits;
            bool isIsbn = (isbn.Length == 10 || isbn.Length == 13) && Int64.TryParse(isbn.Substring(0, isbn.Length - 1), out digits);
            // The lists are cleared before the request, so a failed search leaves nothing to
            // choose.
            this.volumes.Clear();
            this.listBox1.Items.Clear();
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    JObject res = JObject.Parse(wc.DownloadString(String.Format(GoogleBooks, Uri.EscapeDataString(isIsbn ? "isbn:" + isbn : text), key)));
                    if (res["items"] != null)
                    {
                        this.volumes.AddRange(res["items"]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to search Google Books\n" + ex.Message);
                return;
            }
            if (this.volumes.Count == 0)
            {
                MessageBox.Show("No book found for " + text);
                return;
            }
            foreach (JToken v in this.volumes)
            {
                JToken info = v["volumeInfo"];
                this.listBox1.Items.Add(Value(info, "title") + " - " + Value(info, "authors") + " - " + Value(info, "publisher") + " - " + Value(info, "publishedDate"));
            }
            // Selecting the first entry raises SelectedIndexChanged, which loads its thumbnail.
            this.listBox1.SelectedIndex = 0;
        }

        // the chosen book's Google thumbnail, until a cover is chosen from Bing
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection, or no thumbnail link, the cover becomes null.
            JToken links = (this.listBox1.SelectedIndex < 0) ? null : this.Info()["imageLinks"];
            this.cover = (links != null && links["thumbnail"] != null) ? Module1.GetImageFromWeb((String)links["thumbnail"]) : null;
            this.pictureBox1.Image = this.cover;
        }

        private JToken Info()
        {
            return this.volumes[this.listBox1.SelectedIndex]["volumeInfo"];
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedIndex < 0)
            {
                MessageBox.Show("Please search and select a book first");
                return;
            }
            String key = this.GetKey("bing");
            if (key == null)
            {
                return;
            }
            List<ImageResult> images;
            try
            {
                BingSearchContainer bing = new BingSearchContainer(new Uri(BingRoot));
                bing.Credentials = new NetworkCredential(key, key);
                // The query is the title and the first author, the text before the first comma of
                // the joined authors.
                images = bing.Image(Value(this.Info(), "title") + " " + Value(this.Info(), "authors").Split(',')[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to search Bing images\n" + ex.Message);
                return;
            }
            WebSearchProgress ws = new WebSearchProgress();
            ws.Owner = this;
            ws.Text = "Parsing Results... Please Wait";
            ws.Show();
            ws.getProgressBar().Maximum = 12;
            ws.getProgressBar().Step = 1;
            ImageSearchResults isr = new ImageSearchResults();
            // InitDialog fills the results dialog and advances the progress bar; the progress
            // window is closed before the results are shown.
            int found = isr.InitDialog(images, ws.getProgressBar());
            ws.Dispose();
            if (found == 0)
            {
                MessageBox.Show("No cover found for this book");
            }
            else if (isr.ShowDialog() == DialogResult.OK && isr.ChosenImage != null)
            {
                this.cover = isr.ChosenImage;
                this.pictureBox1.Image = this.cover;
            }
        }

        // "Jane Austen" becomes "Austen, Jane", as the collection keeps authors
        private static String LastFirst(String name)
        {
            // A name with no space is returned trimmed as is, e.g. "Homer".
            int space = name.Trim().LastIndexOf(' ');
            return space < 0 ? name.Trim() : name.Substring(space + 1).Trim() + ", " + name.Substring(0, space).Trim();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedIndex < 0)
            {
                MessageBox.Show("Please search and select a book first");
                return;
            }
            JToken info = this.Info();
            Book book = new Book();
            book.Title = Value(info, "title");
            // A volume without authors, categories or identifiers gives an empty JArray, so the
            // loops run zero times.
            foreach (JToken a in info["authors"] ?? new JArray())
            {
                book.Authors.Add(LastFirst((String)a));
            }
            foreach (JToken c in info["categories"] ?? new JArray())
            {
                book.Genres.Add((String)c);
            }
            book.Publisher = Value(info, "publisher");
            book.Language = Value(info, "language");
            foreach (JToken id in info["industryIdentifiers"] ?? new JArray())
            {
                if ((String)id["type"] == "ISBN_10") { book.Isbn10 = (String)id["identifier"]; }
                if ((String)id["type"] == "ISBN_13") { book.Isbn13 = (String)id["identifier"]; }
            }
            if (this.cover != null)
            {
                // The cover is copied to a new Bitmap and stored as PNG bytes.
                MemoryStream ms = new MemoryStream();
                using (Bitmap bmp = new Bitmap(this.cover))
                {
                    bmp.Save(ms, ImageFormat.Png);
                }
                book.Cover = ms.ToArray();
            }
            Collection coll = this.MainFrame.CurrentCollection;
            coll.NewBook = book;
            // Ascending gives column + 2 and descending -2 - column, in the sign convention of
            // Collection, where a negative value means descending: column 1 gives 3 or -3.
            int sortcol = this.MainFrame.ViewSortingOrder ? this.MainFrame.ViewSortingColumn + 2 : -2 - this.MainFrame.ViewSortingColumn;
            // "-1" means the insert failed and was already reported; only on success is the view
            // updated.
            if (String.Compare(coll.AddNewBookToDatabase(sortcol), "-1") != 0)
            {
                this.MainFrame.AddBookToView();
                MessageBox.Show(book.Title + " was added to the collection");
            }
        }
    }
}
