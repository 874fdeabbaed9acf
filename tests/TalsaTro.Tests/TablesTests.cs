/*
 * Opens Form1's general-table dialogs, its bottom-bar name boxes and About through the reflection
 * and Answering helpers. The table test adds, renames and deletes through a dialog's buttons, then
 * checks what the collection holds by reloading its lookup tables with Names. The bottom-bar test
 * types a name, lets the program open SetValues and copies its list of titles before Answering
 * closes it. Counts rest on Books: 10 authors are inserted, and a name held by k % 10 covers 3 of
 * 30 books.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TalsaTro;
using Xunit;

namespace TalsaTro.Tests
{
    // Jobs 16, 17, 19: the general tables, the bottom bar look-up to SetValues, About.
    public class TablesTests
    {
        static List<string> Names(Form1 f, string table)
        {
            // The tables are reloaded first, so that changes the dialog made reach the rows read
            // here.
            f.CurrentCollection.GetGeneralValuesFullname();
            List<string> names = new List<string>();
            foreach (DataRow r in f.CurrentCollection.CollectionDataSet.Tables[table].Rows) { names.Add((string)r[1]); }
            return names;
        }

        static void Select(Form form, string name)
        {
            ListBox list = Ui.Get<ListBox>(form, "listBox1");
            for (int i = 0; i < list.Items.Count; i++)
            {
                // Column 1 is the name; there is no break, so the last match is selected, and the
                // assert checks the dialog copies it into textBox1.
                if ((string)((DataRowView)list.Items[i])[1] == name) { list.SelectedIndex = i; }
            }
            Assert.Equal(name, Ui.Get<TextBox>(form, "textBox1").Text);
        }

        [Fact]
        public void TablesAddRenameAndDeleteButNotAValueInUse()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 10));
            List<string> said = Ui.Answering(() => Ui.Call(f, "authorsToolStripMenuItem_Click", null, EventArgs.Empty), form =>
            {
                // Message boxes raised inside the dialog also come through this answer and are
                // closed by returning true.
                if (!(form is GeneralTable)) { return true; }
                Assert.Equal(10, Ui.Get<ListBox>(form, "listBox1").Items.Count);
                Ui.Get<TextBox>(form, "textBox1").Text = "Zola, Emile";
                Ui.Get<Button>(form, "button1").PerformClick();
                Assert.Equal(11, Ui.Get<ListBox>(form, "listBox1").Items.Count);
                Select(form, "Zola, Emile");
                // Zola has no books and goes; Austen is held by Book 00 (k = 0), so its deletion
                // is refused with the message checked below.
                Ui.Get<Button>(form, "button3").PerformClick();
                Select(form, "Austen, Jane");
                Ui.Get<Button>(form, "button3").PerformClick();
                // Austen stays selected after the refused delete, so button2 renames that row.
                Ui.Get<TextBox>(form, "textBox1").Text = "Austen, J.";
                Ui.Get<Button>(form, "button2").PerformClick();
                Ui.Get<TextBox>(form, "textBox1").Text = "Wilde, Oscar";
                Ui.Get<Button>(form, "button1").PerformClick();
                return true;
            });
            Assert.Contains(said, s => s.Contains("it is not deleted"));
            List<string> authors = Names(f, "tot_authors");
            Assert.Contains("Austen, J.", authors);
            Assert.Contains("Wilde, Oscar", authors);
            Assert.DoesNotContain("Zola, Emile", authors);
            // Items[0] is Book 00, so the rename shows in its author column.
            Assert.Equal("Austen, J.", f.getBookshelf().Items[0].SubItems[1].Tag);

            string[] handlers = { "genresToolStripMenuItem_Click", "publishersToolStripMenuItem_Click", "tagsToolStripMenuItem_Click" };
            string[] tables = { "tot_genres", "tot_publishers", "tot_tags" };
            for (int i = 0; i < 3; i++)
            {
                // The lambda reads i while Answering runs inside the same pass of the loop, so it
                // sees the current index.
                Ui.Answering(() => Ui.Call(f, handlers[i], null, EventArgs.Empty), form =>
                {
                    Ui.Get<TextBox>(form, "textBox1").Text = "Added " + i;
                    Ui.Get<Button>(form, "button1").PerformClick();
                    return true;
                });
                Assert.Contains("Added " + i, Names(f, tables[i]));
            }
        }

        [Fact]
        public void TypingANameInTheBottomBarShowsItsBooks()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 30));
            ToolStripTextBox authors = Ui.Get<ToolStripTextBox>(f, "toolStripTextBox1");
            authors.Focus();
            authors.Text = "Aus";
            ContextMenuStrip suggestions = Ui.Get<ContextMenuStrip>(f, "contextMenuStrip2");
            Assert.Equal("Austen, Jane", suggestions.Items[0].Text);
            List<string> books = new List<string>();
            // The titles are copied from the SetValues list before returning true lets Answering
            // close it.
            Func<Form, bool> read = form =>
            {
                if (!(form is SetValues)) { return true; }
                foreach (object title in Ui.Get<ListBox>(form, "listBox1").Items) { books.Add((string)title); }
                return true;
            };
            Assert.Equal(new[] { "Austen, Jane" }, Ui.Answering(() => Ui.Call(f, "contextMenuStrip2_ItemClicked", suggestions,
                new ToolStripItemClickedEventArgs(suggestions.Items[0])), read));
            Assert.Equal(new[] { "Book 00", "Book 10", "Book 20" }, books);

            string[] boxes = { "toolStripTextBox2", "toolStripTextBox3", "toolStripTextBox4" };
            // Genre B, Publisher C and Serie D each belong to 3 of the 30 books, as k % 10 picks
            // the name.
            string[] names = { "Genre B", "Publisher C", "Serie D" };
            for (int i = 0; i < 3; i++)
            {
                ToolStripTextBox box = Ui.Get<ToolStripTextBox>(f, boxes[i]);
                box.Focus();
                box.Text = names[i];
                books.Clear();
                // The same key handler serves every box; the box passed as sender decides which
                // table is looked up.
                Assert.Equal(new[] { names[i] }, Ui.Answering(() => Ui.Call(f, "textBox1_KeyDown", box, new KeyEventArgs(Keys.Return)), read));
                Assert.Equal(3, books.Count);
            }

            authors.Focus();
            authors.Text = "Nobody";
            // A name with no books opens only this message and no SetValues form.
            Assert.Equal(new[] { "No books in the current collection associated with the typed name" },
                Ui.Answering(() => Ui.Call(f, "textBox1_KeyDown", authors, new KeyEventArgs(Keys.Return))));
        }

        [Fact]
        public void AboutOpensAndCloses()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 1));
            string text = null;
            // The answer returns false because button1 already closes the About form.
            Assert.Equal(new[] { "About TalsaTro" }, Ui.Answering(() => Ui.Call(f, "aboutToolStripMenuItem_Click", null, EventArgs.Empty), form =>
            {
                text = Ui.Get<Label>(form, "label1").Text;
                Ui.Get<Button>(form, "button1").PerformClick();
                return false;
            }));
            Assert.StartsWith("TalsaTro", text);
        }
    }
}
