/*
 * Checks opening, creating and showing collections in Form1, from a fresh start to sorting and
 * paging. Most tests build a collection with Books.Create and open it with Ui.Open. They then call
 * private handlers by name through Ui.Call or click menu items, and read results from the shelf
 * and the toolbar labels: toolStripLabel9 is the current page and toolStripLabel11 the page count.
 * Pages hold 25 books by default, so 60 books make three pages of 25, 25 and 10.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TalsaTro;
using Xunit;

namespace TalsaTro.Tests
{
    // Jobs 1-6: start, new and open collection, the three views, sorting, paging.
    public class CollectionViewTests
    {
        static DBListView Shelf(Form1 f) { return f.getBookshelf(); }
        /// <summary>
        /// Gives the text of a named toolbar label, such as the page numbers.
        /// </summary>
        static string Label(Form1 f, string name) { return Ui.Get<ToolStripLabel>(f, name).Text; }

        [Fact]
        public void StartOpensTheDefaultCollectionInTheDocumentsFolder()
        {
            // A plain new Form1, not Ui.Open, opens or creates TalsaTro.db in the user's Personal
            // folder.
            Form1 f = new Form1();
            string expected = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TalsaTro.db");
            Assert.Equal(expected, f.CurrentCollection.Path);
            Assert.True(File.Exists(expected));
            Assert.Equal(f.CurrentCollection.TotBooks.ToString(), f.TotBooks);
            // The shelf holds one page: the whole collection when it has fewer than 25 books, else
            // 25.
            Assert.Equal(Math.Min(f.CurrentCollection.TotBooks, 25), Shelf(f).Items.Count);
        }

        [Fact]
        public void NewCollectionReplacesTheCurrentOneWithAnEmptyFile()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 3));
            string file = Path.Combine(Ui.TempDir(), "new.db");
            Ui.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = file;
            // Invoking the FileOk handler with the name already set creates the file as if it had
            // been chosen in the dialog.
            Ui.Call(f, "saveFileDialog1_FileOk", null, new System.ComponentModel.CancelEventArgs());
            Assert.Equal(file, f.CurrentCollection.Path);
            // The collection's name is the file name without its extension.
            Assert.Equal("new", f.CurrentCollection.Name);
            Assert.Equal("0", f.TotBooks);
            Assert.Empty(Shelf(f).Items);
            // CheckDatabaseAccess returns a Collection for the new file, so what was written opens
            // as a collection.
            Assert.NotNull(Collection.CheckDatabaseAccess(file));
        }

        [Fact]
        public void OpenCollectionShowsItsBooksAndRefusesAFileThatIsNotOne()
        {
            string file = Books.Create(Ui.TempDir(), 60);
            Form1 f = Ui.Open(file);
            Assert.Equal(file, f.CurrentCollection.Path);
            Assert.Equal("60", f.TotBooks);
            Assert.Equal(25, Shelf(f).Items.Count);
            // 60 books at 25 per page give 3 pages.
            Assert.Equal("3", Label(f, "toolStripLabel11"));
            ListViewItem first = Shelf(f).Items[0];
            // The item's ImageKey holds the book title.
            Assert.Equal("Book 00", first.ImageKey);
            Assert.Equal("Austen, Jane", first.SubItems[1].Tag);
            Assert.Equal("Genre A", first.SubItems[4].Tag);
            Assert.Equal("Publisher A", first.SubItems[5].Tag);
            Assert.Equal("Tag A", first.SubItems[9].Tag);
            // The tooltip starts with title, author, rating and ISBN-10, one per line.
            Assert.StartsWith("Title: Book 00\nAuthor: Austen, Jane\nRating: 0\nISBN: 0000001000", first.ToolTipText);

            string text = Path.Combine(Ui.TempDir(), "notes.db");
            // A text file with a .db name must be turned down by openFileDialog2_FileOk with a
            // message, leaving the current collection open.
            File.WriteAllText(text, "not a collection at all, just some text that is long enough to be read");
            OpenFileDialog dlg = Ui.Get<OpenFileDialog>(f, "openFileDialog2");
            dlg.FileName = text;
            List<string> said = Ui.Answering(() => Ui.Call(f, "openFileDialog2_FileOk", null, new System.ComponentModel.CancelEventArgs()));
            Assert.Contains(said, s => s.Contains("is not a TalsaTro collection"));
            Assert.Equal(file, f.CurrentCollection.Path);
        }

        // the icon views draw the book's cover with its title; details draws each column's text
        [Fact]
        public void TheThreeViewsDrawCoversAndTitles()
        {
            string file = Books.Create(Ui.TempDir(), 3);
            Collection coll = Collection.CheckDatabaseAccess(file);
            Book red = new Book();
            red.Title = "AAA Red";
            using (System.Drawing.Bitmap cover = new System.Drawing.Bitmap(30, 40))
            using (MemoryStream ms = new MemoryStream())
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(cover)) { g.Clear(System.Drawing.Color.Red); }
                cover.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                red.Cover = ms.ToArray();
            }
            // The red-covered book, added directly through Collection, sorts before "Book 00" and
            // so becomes the first shelf item.
            coll.NewBook = red;
            coll.InitMandatory();
            coll.AddNewBookToDatabase(1);
            Form1 f = Ui.Open(file);
            ListViewItem item = Shelf(f).Items[0];
            Assert.Equal("AAA Red", item.ImageKey);
            // Details comes last, which is why the view is Details at the end.
            foreach (string view in new[] { "largeIconsToolStripMenuItem", "smallIconsToolStripMenuItem1", "detailsToolStripMenuItem1" })
            {
                Ui.Get<ToolStripMenuItem>(f, view).PerformClick();
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(200, 180))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, 200, 180);
                    if (Shelf(f).View == View.Details)
                    {
                        // In details view only the first column's subitem is drawn, and its dark
                        // title text is all the test looks for.
                        Ui.Call(f, "listView1_DrawSubItem", null, new DrawListViewSubItemEventArgs(g, bounds, item, item.SubItems[0], 0, 0,
                            Shelf(f).Columns[0], ListViewItemStates.Default));
                    }
                    else
                    {
                        Ui.Call(f, "listView1_DrawItem", null, new DrawListViewItemEventArgs(g, item, bounds, 0, ListViewItemStates.Default));
                        // The icon views must show the red cover.
                        Assert.Contains(Pixels(bmp), c => c.R > 200 && c.G < 50 && c.B < 50);
                    }
                    // Every view must draw some dark pixel for the title text.
                    Assert.Contains(Pixels(bmp), c => c.R < 100 && c.G < 100 && c.B < 100);
                }
            }
            Assert.Equal(View.Details, Shelf(f).View);
        }

        /// <summary>
        /// Samples every second pixel each way, so a 200x180 bitmap gives 100 x 90 = 9000 colours.
        /// </summary>
        static IEnumerable<System.Drawing.Color> Pixels(System.Drawing.Bitmap bmp)
        {
            for (int x = 0; x < bmp.Width; x += 2)
                for (int y = 0; y < bmp.Height; y += 2)
                    yield return bmp.GetPixel(x, y);
        }

        // each of the 11 sort fields, ascending then descending, from the View menu; then from a column header
        [Fact]
        public void SortingOrdersEveryFieldBothWays()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 40));
            string[] items = { "titleToolStripMenuItem2", "authorToolStripMenuItem2", "genreToolStripMenuItem2", "publisherToolStripMenuItem2",
                "tagToolStripMenuItem2", "ratingToolStripMenuItem2", "languageToolStripMenuItem2", "addingDateToolStripMenuItem1",
                "lastModifiedToolStripMenuItem1", "iSBN10ToolStripMenuItem1", "iSBN13ToolStripMenuItem1" };
            // The column of each entry in items, in the same order: title is 0 and is read from
            // ImageKey, rating is 2, adding date 3 and last modified 10.
            int[] columns = { 0, 1, 4, 5, 9, 2, 6, 3, 10, 7, 8 };
            for (int i = 0; i < items.Length; i++)
            {
                // Author is chosen before the first field, so clicking title then switches the
                // sort away from a different field.
                if (i == 0) { Ui.Get<ToolStripMenuItem>(f, items[1]).PerformClick(); }
                Ui.Get<ToolStripMenuItem>(f, items[i]).PerformClick();
                Assert.True(Ui.Get<ToolStripMenuItem>(f, items[i]).Checked, items[i]);
                AssertOrdered(f, columns[i], 1);
                Ui.Get<ToolStripMenuItem>(f, "descendingToolStripMenuItem1").PerformClick();
                AssertOrdered(f, columns[i], -1);
                // Going back to ascending lets the next field start in that direction.
                Ui.Get<ToolStripMenuItem>(f, "ascendingToolStripMenuItem1").PerformClick();
            }
            // Clicking the rating header once sorts up, and clicking it again sorts down.
            Ui.Call(f, "listView1_ColumnClick", null, new ColumnClickEventArgs(2));
            AssertOrdered(f, 2, 1);
            Ui.Call(f, "listView1_ColumnClick", null, new ColumnClickEventArgs(2));
            AssertOrdered(f, 2, -1);
        }

        static void AssertOrdered(Form1 f, int column, int direction)
        {
            List<string> values = new List<string>();
            foreach (ListViewItem item in Shelf(f).Items)
            {
                // Column 0 holds the title in ImageKey; the other columns keep their text in the
                // subitem's Tag.
                values.Add(column == 0 ? item.ImageKey : (string)item.SubItems[column].Tag);
            }
            Assert.Equal(25, values.Count);
            for (int i = 1; i < values.Count; i++)
            {
                // Rating compares as numbers, since as text "10" would come before "9"; every
                // other column compares case-insensitively.
                int c = column == 2 ? int.Parse(values[i - 1]).CompareTo(int.Parse(values[i])) : string.Compare(values[i - 1], values[i], StringComparison.OrdinalIgnoreCase);
                // Multiplying by direction lets one check serve both orders, and equal neighbours
                // (c = 0) pass either way.
                Assert.True(c * direction <= 0, "column " + column + ": " + values[i - 1] + " then " + values[i]);
            }
            // The first and last values must differ, so a page of identical values can't pass as
            // sorted.
            Assert.NotEqual(values[0], values[24]);
        }

        [Fact]
        public void PagingWalksThePagesByButtonAndByKey()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 60));
            // Next from page 1 shows page 2, which starts at the 26th book, Book 25.
            Ui.Call(f, "toolStripButton11_Click", null, EventArgs.Empty);
            Assert.Equal("2", Label(f, "toolStripLabel9"));
            Assert.Equal("Book 25", Shelf(f).Items[0].ImageKey);
            Ui.Call(f, "toolStripButton13_Click", null, EventArgs.Empty);
            Assert.Equal("3", Label(f, "toolStripLabel9"));
            // The last page of 60 holds 60 - 2 x 25 = 10 books, and Next is off there.
            Assert.Equal(10, Shelf(f).Items.Count);
            Assert.False(Ui.Get<ToolStripButton>(f, "toolStripButton11").Enabled);
            Ui.Call(f, "toolStripButton10_Click", null, EventArgs.Empty);
            Assert.Equal("Book 25", Shelf(f).Items[0].ImageKey);
            Ui.Call(f, "toolStripButton12_Click", null, EventArgs.Empty);
            Assert.Equal("Book 00", Shelf(f).Items[0].ImageKey);
            Assert.False(Ui.Get<ToolStripButton>(f, "toolStripButton10").Enabled);

            // Index 1 of the page-size box gives 50 per page, so 60 books make 2 pages with the
            // first one full.
            Ui.Get<ToolStripComboBox>(f, "toolStripComboBox5").SelectedIndex = 1;
            Assert.Equal("2", Label(f, "toolStripLabel11"));
            Assert.Equal(50, Shelf(f).Items.Count);
            // Ctrl+Right moves to the next page, starting at Book 50, and Ctrl+Left moves back to
            // page 1.
            Ui.Call(f, "listView1_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Right));
            Assert.Equal("Book 50", Shelf(f).Items[0].ImageKey);
            Ui.Call(f, "listView1_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Left));
            Assert.Equal("1", Label(f, "toolStripLabel9"));
            // Ctrl+Up leaves the 10 books of the last page, and Ctrl+Down brings back a full 50.
            Ui.Call(f, "listView1_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Up));
            Assert.Equal(10, Shelf(f).Items.Count);
            Ui.Call(f, "listView1_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Down));
            Assert.Equal(50, Shelf(f).Items.Count);

            // on the last page a sort leaves Next and Last off
            Ui.Call(f, "toolStripButton13_Click", null, EventArgs.Empty);
            Ui.Get<ToolStripMenuItem>(f, "authorToolStripMenuItem2").PerformClick();
            Assert.False(Ui.Get<ToolStripButton>(f, "toolStripButton11").Enabled);
            Assert.False(Ui.Get<ToolStripButton>(f, "toolStripButton13").Enabled);
            // New Collection from page 2 shows page 1 of 1; importing the 60 books gives Last again
            string txt = Path.Combine(Ui.TempDir(), "books.txt");
            Ui.Get<SaveFileDialog>(f, "saveFileDialog2").FileName = txt;
            // saveFileDialog2's handler writes the books to books.txt, which openFileDialog3's
            // handler reads back below.
            Ui.Call(f, "saveFileDialog2_FileOk", null, new System.ComponentModel.CancelEventArgs());
            Ui.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = Path.Combine(Ui.TempDir(), "new.db");
            Ui.Call(f, "saveFileDialog1_FileOk", null, new System.ComponentModel.CancelEventArgs());
            // The empty new collection shows as page 1 of 1, with First off.
            Assert.Equal("1 of 1", Label(f, "toolStripLabel9") + " of " + Label(f, "toolStripLabel11"));
            Assert.False(Ui.Get<ToolStripButton>(f, "toolStripButton12").Enabled);
            Ui.Get<OpenFileDialog>(f, "openFileDialog3").FileName = txt;
            f.Enabled = false;   // as under Mono while the file dialog is open: its items read as disabled
            Ui.Answering(() => Ui.Call(f, "openFileDialog3_FileOk", null, new System.ComponentModel.CancelEventArgs()));
            f.Enabled = true;
            // Last is enabled again once the import makes a second page.
            Assert.True(Ui.Get<ToolStripButton>(f, "toolStripButton13").Enabled);
            Ui.Call(f, "toolStripButton13_Click", null, EventArgs.Empty);
            // The page size is still 50, so the 60 imported books give 2 pages, the last with 10.
            Assert.Equal("2 of 2", Label(f, "toolStripLabel9") + " of " + Label(f, "toolStripLabel11"));
            Assert.Equal(10, Shelf(f).Items.Count);
        }
    }
}
