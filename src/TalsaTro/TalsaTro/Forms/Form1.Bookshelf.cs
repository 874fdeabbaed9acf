/*
 * Opens the default collection and sets its paging and sort, restarts the view at the first page,
 * and owner-draws listView1's items in the icon views. The item drawing reads the title from each
 * item's ImageKey and the thumbList index from the last subitem's Tag, so the code that builds the
 * items must put them there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalsaTro
{
    // Form1: the default collection, the first page of what is shown, and the drawing of the bookshelf's items.
    public partial class Form1
    {
        private const String DefaultCollectionFile = "TalsaTro.db";

        // opens the default collection in the documents folder, made on first start; false when it cannot
        private bool GetDefaultCollection()
        {
            // The file lies in the Personal special folder. An existing file goes through
            // CheckDatabaseAccess and a missing one is created; a null from either returns false.
            String fileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DefaultCollectionFile);
            Collection coll = File.Exists(fileName) ? Collection.CheckDatabaseAccess(fileName) : Collection.CreateNewCollection(fileName);
            if (coll == null)
            {
                return false;
            }
            this._currentCollection = coll;
            this._currentCollection.BooksOffset = 0;
            // The page size is the number shown in toolStripComboBox5, read from its text.
            this._currentCollection.BooksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
            // Ascending sort gives column + 2 and descending gives -2 - column, so column 1 gives
            // 3 or -3; this is the same encoding EditBooks passes.
            int sortcol = this.viewSortingOrder ? this.viewSortingColumn + 2 : -2 - this.viewSortingColumn;
            return this._currentCollection.InitCollection(sortcol);
        }

        // shows the first page of what the collection's search finds, with its count and pages
        public void ShowFirstPage()
        {
            this._currentCollection.BooksOffset = 0;
            this.toolStripLabel9.Text = "1";
            this.UpdateView();
            // These two buttons are disabled after UpdateView, so they stay off on page 1 whatever
            // UpdateView set.
            this.toolStripButton10.Enabled = false;
            this.toolStripButton12.Enabled = false;
        }

        // large and small icons: the cover (or cover2.jpg) with the title under it or beside it
        private void listView1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The Details view is drawn per subitem, and stopListViewRedraw skips drawing
            // altogether.
            if (this.listView1.View == View.Details || this.stopListViewRedraw)
            {
                return;
            }
            Graphics g = e.Graphics;
            bool selected = (e.State & ListViewItemStates.Selected) != 0;
            using (SolidBrush brush = new SolidBrush(selected ? Color.Gainsboro : Color.White))
            {
                g.FillRectangle(brush, e.Bounds);
            }

            // The last subitem's Tag is the index into thumbList; an out-of-range index shows
            // cover2.jpg instead.
            int index = Convert.ToInt32((string)e.Item.SubItems[e.Item.SubItems.Count - 1].Tag);
            Image img = (index >= 0 && index < this.thumbList.Count) ? this.thumbList[index] : this.imageList1.Images["cover2.jpg"];
            bool large = this.listView1.View == View.LargeIcon;
            Size size = large ? this.listView1.LargeImageList.ImageSize : this.listView1.SmallImageList.ImageSize;
            Rectangle cover, text;
            if (large)
            {
                // Large icons: the cover is centred across the top (bounds 100 wide and image 64
                // puts it 18 px in), with the title in the space below.
                cover = new Rectangle(e.Bounds.X + (e.Bounds.Width - size.Width) / 2, e.Bounds.Y + 2, size.Width, size.Height);
                text = new Rectangle(e.Bounds.X, cover.Bottom + 2, e.Bounds.Width, e.Bounds.Bottom - cover.Bottom - 2);
            }
            else
            {
                // Small icons: the cover sits at the left, centred vertically, with the title to
                // its right.
                cover = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);
                text = new Rectangle(cover.Right + 4, e.Bounds.Y, e.Bounds.Right - cover.Right - 4, e.Bounds.Height);
            }
            g.DrawImage(img, cover);
            StringFormat sf = new StringFormat();
            sf.Alignment = large ? StringAlignment.Center : StringAlignment.Near;
            sf.LineAlignment = large ? StringAlignment.Near : StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            Font font = new Font(e.Item.Font.FontFamily, 7);
            g.DrawString(e.Item.ImageKey, font, Brushes.Black, text, sf);
            font.Dispose();
            sf.Dispose();
            if (selected)
            {
                // Width and height less 1 keep the border inside the item's bounds.
                g.DrawRectangle(SystemPens.Highlight, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
            }
        }

        // column 0 draws the title, kept in the item's ImageKey; the other columns their subitem's Tag
        private void DrawSubItemString(DrawListViewSubItemEventArgs e, Font f, bool isTitle)
        {
            String s = isTitle ? e.Item.ImageKey : (String)e.SubItem.Tag;
            Rectangle r = e.Bounds;
            // Leaves a 2 px gap on each side. NoWrap and the ellipsis keep the text on one line,
            // and a null Tag draws as empty.
            r.Inflate(-2, 0);
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            e.Graphics.DrawString(s ?? "", f, Brushes.Black, r, sf);
            sf.Dispose();
        }

        private void DrawSubItemLanguage(DrawListViewSubItemEventArgs e, Font f)
        {
            this.DrawSubItemString(e, f, false);
        }
    }
}
