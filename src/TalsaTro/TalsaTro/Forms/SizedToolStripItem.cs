/*
 * A menu item that sizes itself to its caption and draws its own look: the text constructor
 * measures the caption to fix the item's size, and the Paint handler fills the clip area white, or
 * light blue inside a highlight border while selected, then draws the caption in black.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    class SizedToolStripItem : ToolStripMenuItem
    {
        public SizedToolStripItem(string text)
        {
            this.Paint += new PaintEventHandler(Item_Paint);
            this.Text = text;
            this.TextAlign = ContentAlignment.TopLeft;
            Font textFont = new Font("Segoe UI", 8);
            this.Font = textFont;
            SizeF textSize = TextRenderer.MeasureText(text, textFont);
            // Turning AutoSize off keeps the fixed Height and Width set below.
            this.AutoSize = false;
            this.Height = 22;
            // A caption measuring 40 pixels wide gives an item 50 pixels wide.
            this.Width = (int)textSize.Width + 10;
            this.Padding = new Padding(-10, -10, 0, 0);
        }

        /// <summary>
        /// Without text, no Paint handler or sizing is set up.
        /// </summary>
        public SizedToolStripItem() : base()
        {

        }

        private void Item_Paint(Object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color background;
            Rectangle area = e.ClipRectangle;

            if (this.Selected)
            {
                background = System.Drawing.Color.FromKnownColor(KnownColor.LightBlue);
            }
            else
            {
                background = Color.White;
            }

            Point location;
            PointF locationF;
            Font font;

            if (this.Selected)
            {
                area.Inflate(-1, 0);
                Pen pen = new Pen(System.Drawing.Color.FromKnownColor(KnownColor.Highlight));
                g.DrawRectangle(pen, area);
                pen.Dispose();
                // Shrinking again keeps the fill inside the border line.
                area.Inflate(-1, -1);
                using (SolidBrush brush = new SolidBrush(background))
                {
                    g.FillRectangle(brush, area);
                }
                area.Inflate(0, -1);
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(background))
                {
                    g.FillRectangle(brush, area);
                }
                // Both branches leave the caption origin 2 pixels in from the left and top:
                // selected gives 1+1 across and 0+1+1 down.
                area.Inflate(-2, -2);
            }

            location = new Point(area.Left, area.Top);
            font = new Font("Segoe UI", 8);
            locationF = location;

            g.DrawString(this.Text, font, System.Drawing.Brushes.Black, locationF);
            font.Dispose();
        }
    }
}
