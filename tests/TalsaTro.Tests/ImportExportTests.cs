/*
 * Exercises Form1's export, import and new-collection handlers directly through reflection: each
 * helper sets a dialog's FileName and calls its FileOk handler as if the user had accepted the
 * dialog. The first test exports a Books collection to text and XML, imports the text into a fresh
 * empty collection, and compares it book by book with the first bookshelf. The second imports a
 * hand-written file with one short line and checks the single message reported and the books
 * added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TalsaTro;
using Xunit;

namespace TalsaTro.Tests
{
    // Jobs 11-12: export to CST text and XML, import CST text into a new collection, a short line reported.
    public class ImportExportTests
    {
        /// <summary>
        /// The same handler is given a .txt name and then a .xml name in the test below, and the
        /// output is checked as tab-separated text and as XML respectively.
        /// </summary>
        static void Export(Form1 f, string file)
        {
            Ui.Get<SaveFileDialog>(f, "saveFileDialog2").FileName = file;
            Ui.Call(f, "saveFileDialog2_FileOk", null, new System.ComponentModel.CancelEventArgs());
        }

        /// <summary>
        /// Returns the text of every message box the import opens; Answering closes each one.
        /// </summary>
        static List<string> Import(Form1 f, string file)
        {
            Ui.Get<OpenFileDialog>(f, "openFileDialog3").FileName = file;
            return Ui.Answering(() => Ui.Call(f, "openFileDialog3_FileOk", null, new System.ComponentModel.CancelEventArgs()));
        }

        /// <summary>
        /// Makes an empty collection in a new temporary folder; the later counts show it becomes
        /// the current one, so imported books land there alone.
        /// </summary>
        static Form1 NewCollection(Form1 f)
        {
            Ui.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = Path.Combine(Ui.TempDir(), "imported.db");
            Ui.Call(f, "saveFileDialog1_FileOk", null, new System.ComponentModel.CancelEventArgs());
            return f;
        }

        [Fact]
        public void ExportWritesBothFormatsByNameAndImportReadsTheTextBack()
        {
            string dir = Ui.TempDir();
            Form1 f = Ui.Open(Books.Create(dir, 3));
            string txt = Path.Combine(dir, "books.txt"), xml = Path.Combine(dir, "books.xml");
            Export(f, txt);
            Export(f, xml);
            string[] lines = File.ReadAllLines(txt);
            Assert.Equal("Title\tAuthors\tGenres\tPublisher\tSerie\tTags\tLanguage\tFormat\tRating\tISBN-10\tISBN-13", lines[0]);
            // lines[2] is the second book, i = 1: k = 7 % 3 = 1, author id 2 is Bronte, rating 1 %
            // 11 = 1, language letter B, ISBN 1000 + 1 = 1001; four lines are the header and three
            // books.
            Assert.Equal("Book 01\tBronte, Jane\tGenre B\tPublisher B\tSerie B\tTag B\tLang B\tFormat B\t1\t0000001001\t9780000001001", lines[2]);
            Assert.Equal(4, lines.Length);
            string x = File.ReadAllText(xml);
            Assert.Contains("<Title>Book 01</Title>", x);
            Assert.Contains("<Authors>Bronte, Jane</Authors>", x);
            Assert.Contains("<Serie>Serie B</Serie>", x);
            Assert.Contains("<ISBN13>9780000001001</ISBN13>", x);

            // The items are copied out before the bookshelf is filled from the new collection.
            List<ListViewItem> before = new List<ListViewItem>();
            foreach (ListViewItem item in f.getBookshelf().Items) { before.Add(item); }
            NewCollection(f);
            Assert.Empty(Import(f, txt));
            Assert.Equal("3", f.TotBooks);
            for (int i = 0; i < 3; i++)
            {
                ListViewItem a = before[i], b = f.getBookshelf().Items[i];
                Assert.Equal(a.ImageKey, b.ImageKey);
                // Rows are compared by index, so this relies on the import showing the books in
                // the same order as the original bookshelf.
                foreach (int col in new[] { 1, 2, 4, 5, 6, 7, 8, 9 })
                {
                    Assert.Equal((string)a.SubItems[col].Tag, (string)b.SubItems[col].Tag);
                }
            }
        }

        [Fact]
        public void ImportReportsTheLinesItCannotReadAndAddsTheRest()
        {
            string file = Path.Combine(Ui.TempDir(), "short.txt");
            File.WriteAllLines(file, new[] {
                "Title\tAuthors\tGenres\tPublisher\tSerie\tTags\tLanguage\tFormat\tRating\tISBN-10\tISBN-13",
                "Emma\tAusten, Jane\tNovel\tPenguin\t\tclassic; england\tEnglish\tPaperback\t8\t0141439580\t9780141439587",
                "Short line\tNobody",
                "Ulysses\tJoyce, James\tNovel\t\t\t\tEnglish\t\t6\t\t" });
            Form1 f = NewCollection(Ui.Open(Books.Create(Ui.TempDir(), 1)));
            List<string> said = Import(f, file);
            Assert.Single(said);
            Assert.Contains("2 book(s) imported", said[0]);
            Assert.EndsWith("could not be read: 3", said[0]);
            Assert.Equal("2", f.TotBooks);
            // Items[0] is Emma: its "; "-separated tags come back joined by ", ".
            Assert.Equal("classic, england", f.getBookshelf().Items[0].SubItems[9].Tag);
            Assert.Equal("Joyce, James", f.getBookshelf().Items[1].SubItems[1].Tag);
        }
    }
}
