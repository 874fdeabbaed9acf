/*
 * Lets the user build a list of search criteria and hands it to the main window's current
 * collection. Add turns the input into a Collection.FreeSearch and appends it to criteria, with a
 * matching line in listBox1. Remove drops the same index from both. Search appends the whole list
 * to the collection's FreeSearchList and shows the first page; if the dialog is cancelled, nothing
 * reaches the collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    // Free search: the user builds a list of criteria (field, comparison, value, joined by and / or) and runs it.
    public class SearchFree : Form
    {
        /// <summary>
        /// Parallel to Fields: comboBox1 shows these labels and its SelectedIndex picks the stored
        /// field name, so both arrays must keep the same order and length.
        /// </summary>
        private static readonly String[] FieldNames = { "Title", "Author", "Genre", "Publisher", "Serie", "Tag", "Language", "Format",
            "Rating", "ISBN-10", "ISBN-13" };
        private static readonly String[] Fields = { "title", "authors", "genres", "publishers", "serie", "tags", "language", "format",
            "rating", "isbn10", "isbn13" };
        /// <summary>
        /// Each comparison is stored as its shown text, and button1_Click tests for the literal
        /// "between".
        /// </summary>
        private static readonly String[] Comparisons = { "starts with", "ends with", "contains", "is", "less than", "greater than", "between" };

        private ComboBox comboBox1, comboBox2, comboBox3;
        private TextBox textBox1, textBox2;
        private ListBox listBox1;
        private Button button1, button2, button3, button4;
        // the criteria added so far, put in force by Search only
        private List<Collection.FreeSearch> criteria = new List<Collection.FreeSearch>();

        public Form1 MainFrame { get; set; }

        public SearchFree()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Every choice box sits on the top row. Selecting index 0 means SelectedItem is never null
        /// when Add reads it.
        /// </summary>
        private static ComboBox NewChoice(int x, int width, String[] items)
        {
            ComboBox box = new ComboBox();
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Location = new Point(x, 12);
            box.Size = new Size(width, 21);
            box.Items.AddRange(items);
            box.SelectedIndex = 0;
            return box;
        }

        private static Button NewButton(String text, int x, int y)
        {
            Button b = new Button();
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(80, 23);
            return b;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.comboBox3 = NewChoice(12, 50, new String[] { "and", "or" });
            this.comboBox1 = NewChoice(67, 90, FieldNames);
            this.comboBox2 = NewChoice(162, 90, Comparisons);
            this.textBox1 = new TextBox();
            this.textBox1.Location = new Point(257, 12);
            this.textBox1.Size = new Size(120, 20);
            this.textBox2 = new TextBox();
            this.textBox2.Location = new Point(382, 12);
            this.textBox2.Size = new Size(60, 20);
            this.button1 = NewButton("Add", 447, 11);
            this.button1.Click += this.button1_Click;
            this.listBox1 = new ListBox();
            this.listBox1.Location = new Point(12, 42);
            this.listBox1.Size = new Size(430, 120);
            this.button2 = NewButton("Remove", 447, 42);
            this.button2.Click += this.button2_Click;
            this.button3 = NewButton("Search", 150, 172);
            this.button3.DialogResult = DialogResult.OK;
            this.button3.Click += this.button3_Click;
            this.button4 = NewButton("Cancel", 250, 172);
            this.button4.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { this.comboBox3, this.comboBox1, this.comboBox2, this.textBox1, this.textBox2,
                this.button1, this.listBox1, this.button2, this.button3, this.button4 });
            this.CancelButton = this.button4;
            this.ClientSize = new Size(540, 207);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Free Search";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Search appends to the collection's FreeSearchList, so it needs that list to be non-null.
        /// </summary>
        public bool InitDialog()
        {
            return this.MainFrame.CurrentCollection.FreeSearchList != null;
        }

        // adds the criterion; a rating is typed in stars (0-5) and kept in half stars
        private void button1_Click(object sender, EventArgs e)
        {
            Collection.FreeSearch fs = new Collection.FreeSearch();
            fs.Field = Fields[this.comboBox1.SelectedIndex];
            fs.Comparison = (String)this.comboBox2.SelectedItem;
            fs.Value = Module1.TrimText(this.textBox1.Text);
            fs.Value2 = Module1.TrimText(this.textBox2.Text);
            fs.Join = (String)this.comboBox3.SelectedItem;
            if (fs.Field == "rating")
            {
                // v2 stays 0 unless the comparison is between, so Value2 then becomes "0".
                double v1, v2 = 0;
                if (!Double.TryParse(fs.Value, out v1) || (fs.Comparison == "between" && !Double.TryParse(fs.Value2, out v2)))
                {
                    MessageBox.Show("Please type the rating as a number of stars, from 0 to 5");
                    return;
                }
                // Stars become half stars with truncation: 3.5 gives 7, and 2.7 gives 5.4 and so
                // 5.
                fs.Value = ((int)(v1 * 2)).ToString();
                fs.Value2 = ((int)(v2 * 2)).ToString();
            }
            this.criteria.Add(fs);
            // The list shows the typed text, so a rating reads in stars even though the criterion
            // holds half stars.
            String text = this.comboBox1.SelectedItem + " " + fs.Comparison + " " + this.textBox1.Text;
            if (fs.Comparison == "between")
            {
                text += " and " + this.textBox2.Text;
            }
            // The first line gets no join word, since nothing precedes it; later lines are
            // prefixed, as in "or Author is Zola".
            this.listBox1.Items.Add(this.listBox1.Items.Count == 0 ? text : fs.Join + " " + text);
            this.textBox1.Text = "";
            this.textBox2.Text = "";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            int i = this.listBox1.SelectedIndex;
            if (i >= 0)
            {
                // Lines and criteria are always added together, so one index removes the matching
                // pair.
                this.listBox1.Items.RemoveAt(i);
                this.criteria.RemoveAt(i);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // AddRange appends to whatever the list already holds; the button's OK DialogResult
            // then closes the dialog.
            this.MainFrame.CurrentCollection.FreeSearchList.AddRange(this.criteria);
            this.MainFrame.ShowFirstPage();
        }
    }
}
