/*
 * Each test opens a Books collection, calls a Search menu handler through reflection and lets
 * Answering hand the dialog it opens to a fill action that sets the dialog's controls and presses
 * its buttons. When the handler returns, Search reads the titles the bookshelf shows and checks
 * that Form1's total label agrees with the collection's own count. Type and Choose build fill
 * actions for dialogs with numbered boxes; the rating and free-search tests build their own. The
 * expected counts follow from Books: with 30 books, k = 7i % 30 takes each value 0 to 29 once, so
 * every author, genre, publisher, tag and serie belongs to 3 books.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalsaTro;
using Xunit;

namespace TalsaTro.Tests
{
    // Jobs 13-15: the Search menu's dialogs as Form1 opens them; what they find is shown in the bookshelf.
    public class SearchTests
    {
        // runs a Search menu handler, fill sets the dialog and presses Search; the titles shown after
        static List<string> Search(Form1 f, string handler, Action<Form> fill)
        {
            Ui.Answering(() => Ui.Call(f, handler, null, EventArgs.Empty), form =>
            {
                fill(form);
                // Returning false keeps Answering from closing the dialog, so it ends only through
                // the buttons the fill action presses.
                return false;
            });
            List<string> titles = new List<string>();
            foreach (ListViewItem item in f.getBookshelf().Items) { titles.Add(item.ImageKey); }
            Assert.Equal(f.CurrentCollection.TotBooks.ToString(), f.TotBooks);
            return titles;
        }

        /// <summary>
        /// When expectedLabel is given, the label beside the box is checked first, tying the box
        /// number to the kind of match.
        /// </summary>
        static Action<Form> Type(int box, string text, string expectedLabel = null)
        {
            return form =>
            {
                if (expectedLabel != null) { Assert.Equal(expectedLabel, Ui.Get<Label>(form, "label" + box).Text); }
                Ui.Get<ComboBox>(form, "comboBox" + box).Text = text;
                Ui.Get<Button>(form, "button1").PerformClick();
            };
        }

        static Action<Form> Choose(int box, string value)
        {
            return form =>
            {
                ComboBox c = Ui.Get<ComboBox>(form, "comboBox" + box);
                c.SelectedIndex = c.Items.IndexOf(value);
                Ui.Get<Button>(form, "button1").PerformClick();
            };
        }

        [Fact]
        public void TitleAuthorAndPublisherStartEndOrContainTheTypedText()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 30));
            // Matching ignores case: "book 1" starts Book 10 to Book 19, 10 titles.
            Assert.Equal(10, Search(f, "titleToolStripMenuItem_Click", Type(1, "book 1", "Title starts with:")).Count);
            Assert.Equal(new[] { "Book 05", "Book 15", "Book 25" }, Search(f, "titleToolStripMenuItem_Click", Type(2, "5", "Title ends with:")));
            // "ok 2" is inside Book 20 to Book 29.
            Assert.Equal(10, Search(f, "titleToolStripMenuItem_Click", Type(3, "ok 2")).Count);
            Assert.Equal("1", Ui.Get<ToolStripLabel>(f, "toolStripLabel11").Text);
            // Austen is author id 1, held where k % 10 = 0; k = 0, 10, 20 come from i = 0, 10, 20,
            // since 7 * 13 = 91 leaves 1 modulo 30.
            Assert.Equal(new[] { "Book 00", "Book 10", "Book 20" }, Search(f, "authorToolStripMenuItem_Click", Type(1, "Aus", "Author last name starts with:")));
            // Three last names end in "o", Calvino, Eco and Hugo, with 3 books each: 9.
            Assert.Equal(9, Search(f, "authorToolStripMenuItem_Click", Type(2, "o, Jane")).Count);
            // Only "Dickens, Jane" holds "ck" when case is ignored, so 3 books.
            Assert.Equal(3, Search(f, "authorToolStripMenuItem_Click", Type(3, "CK")).Count);
            Assert.Equal(3, Search(f, "publisherToolStripMenuItem_Click", Type(3, "her C", "Publisher name contains:")).Count);
            Assert.Equal(25, Search(f, "titleToolStripMenuItem_Click", Type(1, "")).Count);
            Assert.Equal("30", f.TotBooks);
        }

        [Fact]
        public void GenreTagLanguageAndFormatAreChosenFromTheCollection()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 30));
            Assert.Equal(new[] { "Book 00", "Book 10", "Book 20" }, Search(f, "genreToolStripMenuItem_Click", Choose(1, "Genre A")));
            Assert.Equal(3, Search(f, "tagToolStripMenuItem_Click", Choose(2, "Tag B")).Count);
            // The language letter is k % 5; it is 0 for 6 of the 30 values of k.
            Assert.Equal(6, Search(f, "languageToolStripMenuItem_Click", form =>
            {
                Assert.Equal("Search By Language", form.Text);
                Assert.Equal(6, Ui.Get<ComboBox>(form, "comboBox1").Items.Count);
                Choose(1, "Lang A")(form);
            }).Count);
            // Format B is k % 5 = 1, again 6 books.
            Assert.Equal(6, Search(f, "formatToolStripMenuItem_Click", Choose(1, "Format B")).Count);

            // With an empty collection current, the genre handler shows only this message and
            // opens no dialog.
            Ui.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = System.IO.Path.Combine(Ui.TempDir(), "empty.db");
            Ui.Call(f, "saveFileDialog1_FileOk", null, new System.ComponentModel.CancelEventArgs());
            List<string> said = Ui.Answering(() => Ui.Call(f, "genreToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(new[] { "There are no genres in the current collection" }, said);
        }

        [Fact]
        public void RatingIsLessThanGreaterThanOrBetweenStars()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 30));
            // Ratings are k % 11, so over 30 books the values 0 to 7 come three times each and 8
            // to 10 twice; from and to are list indexes, not ratings.
            Func<string, int, int, Action<Form>> rating = (radio, from, to) => form =>
            {
                Assert.Equal("Rating is between", Ui.Get<RadioButton>(form, "radioButton3").Text);
                Ui.Get<RadioButton>(form, radio).Checked = true;
                Ui.Get<ComboBox>(form, "comboBox1").SelectedIndex = from;
                Ui.Get<ComboBox>(form, "comboBox4").SelectedIndex = to;
                Ui.Get<Button>(form, "button1").PerformClick();
            };
            Assert.Equal(6, Search(f, "ratingToolStripMenuItem_Click", rating("radioButton1", 3, 0)).Count);
            Assert.Equal(2, Search(f, "ratingToolStripMenuItem_Click", rating("radioButton2", 10, 0)).Count);
            Assert.Equal(6, Search(f, "ratingToolStripMenuItem_Click", rating("radioButton3", 3, 4)).Count);
        }

        [Fact]
        public void FreeSearchJoinsItsCriteriaByAndOr()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 30));
            // Adds the criterion Author starts with "Aus", then a Title criterion for "Book 1"
            // joined by join, then runs the search with button3.
            Func<string, Action<Form>> free = join => form =>
            {
                Ui.Get<ComboBox>(form, "comboBox1").SelectedItem = "Author";
                Ui.Get<ComboBox>(form, "comboBox2").SelectedItem = "starts with";
                Ui.Get<TextBox>(form, "textBox1").Text = "Aus";
                Ui.Get<Button>(form, "button1").PerformClick();
                Ui.Get<ComboBox>(form, "comboBox3").SelectedItem = join;
                Ui.Get<ComboBox>(form, "comboBox1").SelectedItem = "Title";
                Ui.Get<TextBox>(form, "textBox1").Text = "Book 1";
                Ui.Get<Button>(form, "button1").PerformClick();
                Ui.Get<Button>(form, "button3").PerformClick();
            };
            // Cancel puts none of its criteria in force: a refresh of the bookshelf shows every book
            Search(f, "freeSearchToolStripMenuItem_Click", form =>
            {
                Ui.Get<TextBox>(form, "textBox1").Text = "Book 1";
                Ui.Get<Button>(form, "button1").PerformClick();
                Ui.Get<Button>(form, "button4").PerformClick();
            });
            Ui.Get<ToolStripMenuItem>(f, "authorToolStripMenuItem2").PerformClick();
            Assert.Equal("30", f.TotBooks);
            // "and" keeps the one Austen book whose title starts "Book 1"; "or" gives the 3 Austen
            // books plus Book 10 to Book 19, 3 + 10 - 1 = 12.
            Assert.Equal(new[] { "Book 10" }, Search(f, "freeSearchToolStripMenuItem_Click", free("and")));
            Assert.Equal(12, Search(f, "freeSearchToolStripMenuItem_Click", free("or")).Count);
            // a text field compares as text, in the bookshelf's order
            List<string> found = Search(f, "freeSearchToolStripMenuItem_Click", form =>
            {
                // Only the comparison is changed here; the three matches show that "less than"
                // ignores case, since "Book 10" would already sort before "book 03" if upper case
                // counted first.
                Ui.Get<ComboBox>(form, "comboBox2").SelectedItem = "less than";
                Ui.Get<TextBox>(form, "textBox1").Text = "book 03";
                Ui.Get<Button>(form, "button1").PerformClick();
                Ui.Get<Button>(form, "button3").PerformClick();
            });
            // The bookshelf's order is not necessarily title order, so the titles are sorted
            // before the comparison.
            found.Sort();
            Assert.Equal(new[] { "Book 00", "Book 01", "Book 02" }, found);
        }
    }
}
