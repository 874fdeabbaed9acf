/*
 * Each test starts the server from WebServices on a port it picks, with a catalogue file from the
 * test output folder, and points WebRequest.DefaultWebProxy at it, so Form1's web requests reach
 * that server. xUnit builds a new instance for every test, so each test gets its own server,
 * stopped in Dispose. The first test fetches the search keys, then stops the server to check that
 * the search dialog reports the failure. The second searches for a book in the Add Book From Web
 * dialog, adds it with a cover chosen from the image results, and then drives ImageSearchResults
 * directly with results built in code.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using TalsaTro;
using Xunit;

namespace TalsaTro.Tests
{
    // Job 18: the keys from the key service, Google Books and the Bing cover search, against the stand-in
    // server of stubs/WebServices, reached as the program reaches it: through the proxy setting.
    public class WebTests : IDisposable
    {
        readonly WebServices.Server server;

        public WebTests()
        {
            // Port 0 lets the server pick a free port, read back through Port for the proxy.
            this.server = new WebServices.Server(0, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.txt"));
            this.server.Start();
            // DefaultWebProxy is process-wide, so it stays set for every request made later in the
            // process.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", this.server.Port);
        }

        public void Dispose()
        {
            this.server.Stop();
        }

        [Fact]
        public void KeysComeFromTheKeyServiceAndNotWhenItCannotBeReached()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 1));
            // Keys are only checked for count and length; their contents are not compared.
            Assert.True(f.RetrieveKeys("goo"));
            Assert.Equal(10, f.GoogleKeys.Count);
            Assert.All(f.GoogleKeys, k => Assert.Equal(39, k.Length));
            Assert.True(f.CheckKeyValid("bing"));
            Assert.All(f.BingKeys, k => Assert.InRange(k.Length, 43, 44));

            // Stopping the server here leaves the second form no way to get keys, so RetrieveKeys
            // fails and GoogleKeys stays empty.
            this.server.Stop();
            Form1 g = Ui.Open(Books.Create(Ui.TempDir(), 1));
            Assert.False(g.RetrieveKeys("goo"));
            Assert.Empty(g.GoogleKeys);
            List<string> said = Ui.Answering(() => Ui.Call(g, "toolStripButton7_Click", null, EventArgs.Empty), form =>
            {
                if (!(form is AddBookWeb)) { return true; }
                Ui.Get<TextBox>(form, "textBox1").Text = "Emma";
                Ui.Get<Button>(form, "button1").PerformClick();
                return true;
            });
            Assert.Contains("The keys of the web search services could not be had from the TalsaTro server", said);
        }

        [Fact]
        public void ABookFoundOnGoogleIsAddedWithACoverChosenFromBing()
        {
            Form1 f = Ui.Open(Books.Create(Ui.TempDir(), 1));
            int coversShown = 0, secondPage = 0;
            // The image results form opens while AddBookWeb is still open, so it is tested first;
            // it returns false because button1 closes it.
            List<string> said = Ui.Answering(() => Ui.Call(f, "toolStripButton7_Click", null, EventArgs.Empty), form =>
            {
                if (form is ImageSearchResults)
                {
                    // The first page holds 15 covers and the page after linkLabel1_Click 5 more,
                    // as checked after the run.
                    coversShown = Ui.Get<ListBox>(form, "listBox1").Items.Count;
                    Ui.Call(form, "linkLabel1_Click", null, EventArgs.Empty);
                    secondPage = Ui.Get<ListBox>(form, "listBox1").Items.Count;
                    Ui.Call(form, "button3_Click", null, EventArgs.Empty);
                    Ui.Get<ListBox>(form, "listBox1").SelectedIndex = 2;
                    Ui.Get<Button>(form, "button1").PerformClick();
                    return false;
                }
                if (!(form is AddBookWeb)) { return true; }
                TextBox text = Ui.Get<TextBox>(form, "textBox1");
                ListBox found = Ui.Get<ListBox>(form, "listBox1");
                // A search with no result only opens a message, which Answering records between
                // the dialog's title and Image Search Results.
                text.Text = "no such book anywhere";
                Ui.Get<Button>(form, "button1").PerformClick();
                text.Text = "intitle:wuthering";
                Ui.Get<Button>(form, "button1").PerformClick();
                Assert.Equal("Wuthering Heights - Emily Bronte - Penguin Classics - 2002", found.Items[0]);
                // A hyphenated ISBN-13 narrows the list to a single book.
                text.Text = "978-0141439518";
                Ui.Get<Button>(form, "button1").PerformClick();
                Assert.Single(found.Items);
                Ui.Get<Button>(form, "button2").PerformClick();
                Ui.Get<Button>(form, "button3").PerformClick();
                return true;
            });
            Assert.Equal(new[] { "Add Book From Web", "No book found for no such book anywhere", "Image Search Results",
                "Pride and Prejudice was added to the collection" }, said);
            Assert.Equal(15, coversShown);
            Assert.Equal(5, secondPage);
            ListViewItem item = Ui.Find(f, "Pride and Prejudice");
            Assert.Equal("Austen, Jane", item.SubItems[1].Tag);
            Assert.Equal("Fiction, Romance", item.SubItems[4].Tag);
            Assert.Equal("Penguin Classics", item.SubItems[5].Tag);
            Assert.Equal("0141439513", item.SubItems[7].Tag);
            Assert.Equal("9780141439518", item.SubItems[8].Tag);
            Book book = f.CurrentCollection.GetBookFromDatabase(Convert.ToInt64((string)item.Tag));
            // The cover is stored as image bytes, so the chosen one can be read back and measured.
            using (System.Drawing.Image cover = System.Drawing.Image.FromStream(new System.IO.MemoryStream(book.Cover)))
            {
                Assert.Equal(100, cover.Width);
            }

            // a result without a thumbnail address leaves the list: page 1 still holds 15 covers, page 2 the rest
            List<Bing.ImageResult> results = new List<Bing.ImageResult>();
            // Result 1 has no MediaUrl, leaving 19 usable: 15 on the first page and 19 - 15 = 4 on
            // the second.
            for (int i = 0; i < 20; i++)
            {
                Bing.Thumbnail t = new Bing.Thumbnail();
                t.MediaUrl = i == 1 ? null : "http://covers.example/cover?id=0&w=" + (100 + i) + "&h=150";
                t.Width = 100 + i;
                t.Height = 150;
                results.Add(new Bing.ImageResult { Thumbnail = t });
            }
            // The form is never shown; InitDialog gets a ProgressBar that sits on no form and
            // returns the count for the first page.
            ImageSearchResults isr = new ImageSearchResults();
            Assert.Equal(15, isr.InitDialog(results, new ProgressBar()));
            Ui.Call(isr, "linkLabel1_Click", null, EventArgs.Empty);
            Assert.Equal(4, Ui.Get<ListBox>(isr, "listBox1").Items.Count);
        }
    }
}
