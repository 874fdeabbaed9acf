/*
 * Builds a search on one of eight field types, hands it to the collection and shows its first
 * page. The caller sets MainFrame, SearchType and the texts, calls AssignPropName, and fills the
 * boxes with one of the Is...Dialog methods before showing the dialog. Types up to 2 are text
 * searches with one comparison per row, 5 is the rating, and the others match chosen values. Each
 * filled row becomes a criterion joined with 'and', and the list replaces the collection's
 * FreeSearchList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    // The searches of the Search menu: three typed texts (title, author, publisher), up to three choices
    // (genre, tag), one choice (language, format), or a rating less than / greater than / between.
    // What is found is shown in the bookshelf from its first page; nothing filled in shows every book.
    public class SearchByString : Form
    {
        /// <summary>
        /// Indexed by SearchType: 0 title, 1 authors, 2 publishers, 3 genres, 4 language, 5 rating,
        /// 6 tags, 7 format.
        /// </summary>
        private static readonly String[] Fields = { "title", "authors", "publishers", "genres", "language", "rating", "tags", "format" };
        /// <summary>
        /// Row i of a text search uses comparison i: row 0 is starts with, row 1 ends with, row 2
        /// contains.
        /// </summary>
        private static readonly String[] TextComparisons = { "starts with", "ends with", "contains" };

        private Label label1, label2, label3;
        private ComboBox comboBox1, comboBox2, comboBox3, comboBox4;
        private RadioButton radioButton1, radioButton2, radioButton3;
        private Button button1, button2;

        public Form1 MainFrame { get; set; }
        public String Label1Text { get; set; }
        public String Label2Text { get; set; }
        public String Label3Text { get; set; }
        public String Radio1Text { get; set; }
        public String Radio2Text { get; set; }
        public String Radio3Text { get; set; }
        public int SearchType { get; set; }

        public SearchByString()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label[] labels = new Label[3];
            ComboBox[] boxes = new ComboBox[3];
            RadioButton[] radios = new RadioButton[3];
            for (int i = 0; i < 3; i++)
            {
                labels[i] = new Label();
                labels[i].Location = new Point(12, 15 + i * 30);
                labels[i].Size = new Size(170, 15);
                boxes[i] = new ComboBox();
                boxes[i].Location = new Point(185, 12 + i * 30);
                boxes[i].Size = new Size(200, 21);
                radios[i] = new RadioButton();
                radios[i].Location = new Point(12, 12 + i * 30);
                radios[i].Size = new Size(170, 20);
                radios[i].Visible = false;
                this.Controls.Add(labels[i]);
                this.Controls.Add(boxes[i]);
                this.Controls.Add(radios[i]);
            }
            this.label1 = labels[0]; this.label2 = labels[1]; this.label3 = labels[2];
            this.comboBox1 = boxes[0]; this.comboBox2 = boxes[1]; this.comboBox3 = boxes[2];
            this.radioButton1 = radios[0]; this.radioButton2 = radios[1]; this.radioButton3 = radios[2];
            this.radioButton1.Checked = true;
            // the rating's second bound, for "between"
            this.comboBox4 = new ComboBox();
            this.comboBox4.Location = new Point(185, 102);
            this.comboBox4.Size = new Size(200, 21);
            this.comboBox4.Visible = false;
            this.Controls.Add(this.comboBox4);

            this.button1 = new Button();
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(110, 135);
            this.button1.Size = new Size(80, 23);
            this.button1.Text = "Search";
            this.button1.Click += this.button1_Click;
            this.button2 = new Button();
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(210, 135);
            this.button2.Size = new Size(80, 23);
            this.button2.Text = "Cancel";
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(400, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        // puts the given texts on the labels and radio buttons; a row without a text is hidden
        public void AssignPropName()
        {
            String[] labelTexts = { this.Label1Text, this.Label2Text, this.Label3Text };
            String[] radioTexts = { this.Radio1Text, this.Radio2Text, this.Radio3Text };
            Label[] labels = { this.label1, this.label2, this.label3 };
            ComboBox[] boxes = { this.comboBox1, this.comboBox2, this.comboBox3 };
            RadioButton[] radios = { this.radioButton1, this.radioButton2, this.radioButton3 };
            // For the rating, the radio buttons take the labels' places and only the first box
            // stays, beside comboBox4, which IsRatingDialog shows.
            bool isRating = (this.SearchType == 5);
            for (int i = 0; i < 3; i++)
            {
                labels[i].Text = labelTexts[i] ?? "";
                radios[i].Text = radioTexts[i] ?? "";
                // A row whose label text is empty is hidden along with its box.
                bool hasLabel = !isRating && labels[i].Text.Length > 0;
                labels[i].Visible = hasLabel;
                radios[i].Visible = isRating;
                boxes[i].Visible = isRating ? (i == 0) : hasLabel;
            }
        }

        // up to three choices from a general table; false, told to the user, when it is empty
        public bool IsGenreDialog(String table)
        {
            return this.SetChoices(table, "genres");
        }

        public bool IsTagDialog(String table)
        {
            return this.SetChoices(table, "tags");
        }

        private bool SetChoices(String table, String what)
        {
            // A failed reload returns false without a message.
            if (!this.MainFrame.CurrentCollection.GetGeneralValuesFullname())
            {
                return false;
            }
            DataTable t = this.MainFrame.CurrentCollection.CollectionDataSet.Tables[table];
            if (t.Rows.Count == 0)
            {
                MessageBox.Show("There are no " + what + " in the current collection");
                return false;
            }
            List<String> names = new List<String>();
            foreach (DataRow r in t.Rows)
            {
                // Column 1 holds the name.
                names.Add((String)r[1]);
            }
            this.SetChoices(names, this.comboBox1, this.comboBox2, this.comboBox3);
            return true;
        }

        private void SetChoices(List<String> values, params ComboBox[] boxes)
        {
            foreach (ComboBox box in boxes)
            {
                // The boxes are list-only with a blank first item. Index 0 means no choice, and
                // its blank Text leaves the row out of the search.
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                box.Items.Clear();
                box.Items.Add("");
                box.Items.AddRange(values.ToArray());
                box.SelectedIndex = 0;
            }
        }

        public void IsLanguageDialog()
        {
            this.SetChoices(this.MainFrame.CurrentCollection.GetFieldValues("language"), this.comboBox1);
        }

        public void IsFormatDialog()
        {
            this.SetChoices(this.MainFrame.CurrentCollection.GetFieldValues("format"), this.comboBox1);
        }

        // the rating on the 0-5 star scale the tooltip shows, in half stars
        public void IsRatingDialog()
        {
            List<String> stars = new List<String>();
            for (int i = 0; i <= 10; i++)
            {
                // Eleven items, 0 to 5 by halves, follow the blank one, so index k means k - 1
                // half stars.
                stars.Add((i * 0.5).ToString());
            }
            this.SetChoices(stars, this.comboBox1, this.comboBox4);
            this.comboBox4.Visible = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            List<Collection.FreeSearch> list = new List<Collection.FreeSearch>();
            String field = Fields[this.SearchType];
            ComboBox[] boxes = { this.comboBox1, this.comboBox2, this.comboBox3 };
            if (this.SearchType == 5)
            {
                // Index 0 is the blank item, so no criterion is made and every book is shown.
                if (this.comboBox1.SelectedIndex > 0)
                {
                    // Index k gives k - 1 half stars, so picking 2.5 (index 6) sends 5. Less than
                    // goes with the first radio button.
                    Collection.FreeSearch fs = NewCriterion(field, "less than", (this.comboBox1.SelectedIndex - 1).ToString());
                    if (this.radioButton2.Checked) { fs.Comparison = "greater than"; }
                    if (this.radioButton3.Checked)
                    {
                        fs.Comparison = "between";
                        // A blank upper bound becomes 10, five stars: 1.5 to blank searches
                        // between 3 and 10.
                        fs.Value2 = (this.comboBox4.SelectedIndex > 0 ? this.comboBox4.SelectedIndex - 1 : 10).ToString();
                    }
                    list.Add(fs);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    String value = Module1.TrimText(boxes[i].Text);
                    if (value.Length > 0)
                    {
                        // Title, authors and publishers use the row's comparison; the other fields
                        // need an exact match.
                        bool isText = (this.SearchType <= 2);
                        list.Add(NewCriterion(field, isText ? TextComparisons[i] : "is", value));
                    }
                }
            }
            // button1's DialogResult of OK closes the dialog after this handler runs.
            this.MainFrame.CurrentCollection.FreeSearchList = list;
            this.MainFrame.ShowFirstPage();
        }

        private static Collection.FreeSearch NewCriterion(String field, String comparison, String value)
        {
            Collection.FreeSearch fs = new Collection.FreeSearch();
            fs.Field = field;
            fs.Comparison = comparison;
            fs.Value = value;
            fs.Join = "and";
            return fs;
        }
    }
}
