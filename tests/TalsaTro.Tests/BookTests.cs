/*
 * Drives the book jobs end to end on real collection files. Each test builds a collection with
 * Books.Create, opens it in Form1 through Ui.Open, then calls a private handler by name with
 * Ui.Call. Ui.Answering runs that call while its callback fills in and clicks whichever dialog
 * appears, and the strings it returns are checked for the messages shown. Results are read back
 * from the shelf, whose subitem Tags hold each column's text, and from the database itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TalsaTro;
using Xunit;

namespace TalsaTro.Tests
{
    // Jobs 7-10: new, edit, delete and copy books, through Form1's handlers and the dialogs' own buttons.
    public class BookTests
    {
        static DBListView Shelf(Form1 f) { return f.getBookshelf(); }

        static ListViewItem Find(Form1 f, string title) { return Ui.Find(f, title); }

        /// <summary>
        /// Ticks the entry whose text is name. A name not in the list makes IndexOf return -1, and
        /// SetItemChecked then throws.
        /// </summary>
        static void Check(EditBooks eb, string list, string name)
        {
            CheckedListBox box = Ui.Get<CheckedListBox>(eb, list);
            box.SetItemChecked(box.Items.IndexOf(name), true);
        }

        /// <summary>
        /// Clicks a named button on the form while answering the dialogs it opens, and returns what
        /// Ui.Answering reports.
        /// </summary>
        static List<string> Click(Form form, string button)
        {
            return Ui.Answering(() => Ui.Get<Button>(form, button).PerformClick());
        }

        [Fact]
        public void NewBookWithEveryFieldShowsInTheView()
        {
            string dir = Ui.TempDir();
            Form1 f = Ui.Open(Books.Create(dir, 3));
            string png = Path.Combine(dir, "cover.png");
            // A 20x30 PNG on disk gives LoadCover a real image file, checked later through
            // book.Cover.
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(20, 30)) { b.Save(png, System.Drawing.Imaging.ImageFormat.Png); }
            // The new-book toolbar handler opens EditBooks; the callback fills every field and
            // then clicks button1 to save.
            Ui.Answering(() => Ui.Call(f, "toolStripButton4_Click", null, EventArgs.Empty), form =>
            {
                EditBooks eb = (EditBooks)form;
                Assert.Equal("New Book", eb.Text);
                Ui.Get<TextBox>(eb, "textBox1").Text = "Zazie";
                // A checked author and a typed author are both kept, so the author column reads
                // "Austen, Jane, Zola, Emile".
                Check(eb, "checkedListBox1", "Austen, Jane");
                Ui.Get<TextBox>(eb, "textBox2").Text = "Zola, Emile";
                Check(eb, "checkedListBox2", "Genre B");
                Ui.Get<TextBox>(eb, "textBox3").Text = "Humour";
                Ui.Get<ComboBox>(eb, "comboBox1").Text = "Gallimard";
                Ui.Get<ComboBox>(eb, "comboBox2").Text = "Serie A";
                // Tags typed with semicolons come back joined with commas: "paris; metro" shows as
                // "paris, metro".
                Ui.Get<TextBox>(eb, "textBox4").Text = "paris; metro";
                // Rating index 7 appears as "7" in column 2.
                Ui.Get<ComboBox>(eb, "comboBox3").SelectedIndex = 7;
                Ui.Get<TextBox>(eb, "textBox7").Text = "2070368785";
                eb.LoadCover(png);
                Ui.Get<Button>(eb, "button1").PerformClick();
                return false;
            });
            // The three books from Books.Create plus the new one make four.
            Assert.Equal("4", f.TotBooks);
            ListViewItem item = Find(f, "Zazie");
            Assert.Equal("Austen, Jane, Zola, Emile", item.SubItems[1].Tag);
            Assert.Equal("7", item.SubItems[2].Tag);
            Assert.Equal("Genre B, Humour", item.SubItems[4].Tag);
            Assert.Equal("Gallimard", item.SubItems[5].Tag);
            Assert.Equal("paris, metro", item.SubItems[9].Tag);
            Book book = f.CurrentCollection.GetBookFromDatabase(Convert.ToInt64((string)item.Tag));
            Assert.Equal("Serie A", book.Serie);
            Assert.NotNull(book.Cover);
            // Column 3 holds the adding date, and its first 10 characters are the yyyy-MM-dd part.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), ((string)item.SubItems[3].Tag).Substring(0, 10));
        }

        [Fact]
        public void EditBookChangesTheViewAndLastModifiedAndAnEmptyTitleIsRefused()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 3));
            // Item 1 is Book 01, as the title check inside the dialog confirms.
            Shelf(f).Items[1].Selected = true;
            bool openAfterRefusal = false;
            List<string> said = Ui.Answering(() => Ui.Call(f, "toolStripButton5_Click", null, EventArgs.Empty), form =>
            {
                // Forms other than EditBooks, such as the refusal message, are answered with true.
                if (!(form is EditBooks)) { return true; }
                Assert.Equal("Edit Book", form.Text);
                TextBox title = Ui.Get<TextBox>(form, "textBox1");
                Assert.Equal("Book 01", title.Text);
                title.Text = "  ";
                Ui.Get<Button>(form, "button1").PerformClick();
                // the rest runs once the dialog's own message loop has gone on after the refusal
                form.BeginInvoke((MethodInvoker)delegate
                {
                    // Records that the blank title was refused without closing the dialog or
                    // clearing the field.
                    openAfterRefusal = form.Visible && title.Text == "  ";
                    title.Text = "Book 01 revised";
                    Ui.Get<ComboBox>(form, "comboBox3").SelectedIndex = 10;
                    Ui.Get<Button>(form, "button1").PerformClick();
                });
                return false;
            });
            Assert.True(said.Exists(s => s.Contains("title")), string.Join("|", said));
            Assert.True(openAfterRefusal);
            ListViewItem item = Find(f, "Book 01 revised");
            Assert.Equal("10", item.SubItems[2].Tag);
            // Column 10 holds the last-modified date, which the edit sets to today.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), (string)item.SubItems[10].Tag);
            Assert.Equal("3", f.TotBooks);
        }

        [Fact]
        public void DeleteAsksFirstThenRemovesTheSelectedBooks()
        {
            // 52 books at 25 per page; deleting two leaves 50, exactly two full pages.
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 52));
            Shelf(f).Items[0].Selected = true;
            Shelf(f).Items[2].Selected = true;
            // With the callback returning true, all 52 books stay. Only the second call, which
            // clicks button1 on the GenericMessage, removes the two.
            Ui.Answering(() => Ui.Call(f, "toolStripButton8_Click", null, EventArgs.Empty), form => true);
            Assert.Equal("52", f.TotBooks);
            List<string> asked = Ui.Answering(() => Ui.Call(f, "toolStripButton8_Click", null, EventArgs.Empty), form =>
            {
                Assert.True(form is GenericMessage, form.GetType().Name);
                Ui.Get<Button>(form, "button1").PerformClick();
                return false;
            });
            // A single "Deleting Book" entry means one confirmation was shown for both selected
            // books.
            Assert.Equal(new[] { "Deleting Book" }, asked);
            Assert.Equal("50", f.TotBooks);
            Assert.Equal("2", Ui.Get<ToolStripLabel>(f, "toolStripLabel11").Text);
            // on page 1 of 2, Previous is off and Next on
            Assert.False(Ui.Get<ToolStripButton>(f, "toolStripButton10").Enabled);
            Assert.True(Ui.Get<ToolStripButton>(f, "toolStripButton11").Enabled);
            Assert.Null(Find(f, "Book 00"));
            Assert.Null(Find(f, "Book 02"));
            Assert.NotNull(Find(f, "Book 01"));
            Assert.Equal(25, Shelf(f).Items.Count);
        }

        [Fact]
        public void CopyPutsTheSelectedBooksWithTheirNamesIntoAnotherCollection()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 5));
            string dest = Path.Combine(Ui.TempDir(), "dest.db");
            // An empty collection file made beforehand is the copy's target, named through
            // openFileDialog1.
            Collection.CreateNewCollection(dest);
            Shelf(f).Items[3].Selected = true;
            Shelf(f).Items[4].Selected = true;
            Ui.Get<OpenFileDialog>(f, "openFileDialog1").FileName = dest;
            // Invoking the FileOk handler directly copies the selected Book 03 and Book 04 into
            // dest without showing the dialog.
            List<string> said = Ui.Answering(() => Ui.Call(f, "openFileDialog1_FileOk", null, new System.ComponentModel.CancelEventArgs()));
            Assert.Contains(said, s => s.Contains("successfully copied"));
            Form1 g = Ui.Open(dest);
            Assert.Equal("2", g.TotBooks);
            ListViewItem copy = Find(g, "Book 04");
            // The author and publisher columns hold names, so the copy must show the same names as
            // its source.
            Assert.Equal((string)Find(f, "Book 04").SubItems[1].Tag, (string)copy.SubItems[1].Tag);
            Assert.Equal(Find(f, "Book 04").SubItems[5].Tag, copy.SubItems[5].Tag);
        }
    }
}
