/*
 * Shows web image search thumbnails fifteen per page in an owner-drawn list box and returns the
 * image the user picks, with its size string. InitDialog receives the search results and downloads
 * the first batch through AddItems; the "more results" link downloads the next batch as a new last
 * page, and four page buttons move through pages already downloaded by changing offset and
 * refilling rows through UpdateListBox. coverList and coverSizeList are parallel lists, and the
 * draw and OK handlers reach them by adding the page start to a row index. Each size string packs
 * height, width and URL around "###" and "***" markers.
 */
using Bing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
	public class ImageSearchResults : Form
	{
		/// <summary>
		/// If InitializeComponent throws, the partly built form is disposed before the exception
		/// propagates.
		/// </summary>
		public ImageSearchResults()
		{
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		public Image ChosenImage
		{
			get
			{
				return this.chosenImage;
			}
			set
			{
				this.chosenImage = value;
			}
		}

		public string ImageDimensions
		{
			get
			{
				return this.imageDimensions;
			}
			set
			{
				this.imageDimensions = value;
			}
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ImageSearchResults));
			this.listBox1 = new ListBox();
			this.button1 = new Button();
			this.button2 = new Button();
			this.linkLabel1 = new LinkLabel();
			this.label6 = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.button6 = new Button();
			this.button5 = new Button();
			this.button4 = new Button();
			this.button3 = new Button();
			base.SuspendLayout();
			this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.IntegralHeight = false;
			this.listBox1.ItemHeight = 120;
			this.listBox1.Location = new Point(13, 13);
			this.listBox1.MultiColumn = true;
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new Size(660, 410);
			this.listBox1.TabIndex = 0;
			this.listBox1.DrawItem += this.listBox1_DrawItem;
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(229, 469);
			this.button1.Name = "button1";
			this.button1.Size = new Size(100, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += this.button1_Click;
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(361, 469);
			this.button2.Name = "button2";
			this.button2.Size = new Size(100, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(414, 432);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(63, 13);
			this.linkLabel1.TabIndex = 23;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "more results";
			this.linkLabel1.Click += this.linkLabel1_Click;
			this.label6.AutoSize = true;
			this.label6.Location = new Point(326, 432);
			this.label6.Name = "label6";
			this.label6.Size = new Size(13, 13);
			this.label6.TabIndex = 22;
			this.label6.Text = "1";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(312, 432);
			this.label5.Name = "label5";
			this.label5.Size = new Size(16, 13);
			this.label5.TabIndex = 21;
			this.label5.Text = "of";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(302, 432);
			this.label4.Name = "label4";
			this.label4.Size = new Size(13, 13);
			this.label4.TabIndex = 20;
			this.label4.Text = "1";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(271, 432);
			this.label3.Name = "label3";
			this.label3.Size = new Size(35, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = "Page ";
			this.button6.Enabled = false;
			this.button6.Image = (Image)componentResourceManager.GetObject("button6.Image");
			this.button6.ImageAlign = ContentAlignment.MiddleRight;
			this.button6.Location = new Point(345, 429);
			this.button6.Name = "button6";
			this.button6.Size = new Size(20, 20);
			this.button6.TabIndex = 18;
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += this.button6_Click;
			this.button5.Enabled = false;
			this.button5.Image = (Image)componentResourceManager.GetObject("button5.Image");
			this.button5.ImageAlign = ContentAlignment.MiddleLeft;
			this.button5.Location = new Point(244, 429);
			this.button5.Name = "button5";
			this.button5.Size = new Size(20, 20);
			this.button5.TabIndex = 17;
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += this.button5_Click;
			this.button4.Enabled = false;
			this.button4.Image = (Image)componentResourceManager.GetObject("button4.Image");
			this.button4.ImageAlign = ContentAlignment.MiddleRight;
			this.button4.Location = new Point(371, 429);
			this.button4.Name = "button4";
			this.button4.Size = new Size(20, 20);
			this.button4.TabIndex = 16;
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += this.button4_Click;
			this.button3.Enabled = false;
			this.button3.Image = (Image)componentResourceManager.GetObject("button3.Image");
			this.button3.ImageAlign = ContentAlignment.MiddleLeft;
			this.button3.Location = new Point(218, 429);
			this.button3.Name = "button3";
			this.button3.Size = new Size(20, 20);
			this.button3.TabIndex = 15;
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += this.button3_Click;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(685, 504);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "ImageSearchResults";
			this.Text = "Image Search Results";
			this.TopMost = true;
			this.Deactivate += this.ImageSearchResults_Deactivate;
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public ListBox getCoverList()
		{
			return this.listBox1;
		}

		public List<Bitmap> getThumbList()
		{
			return this.coverList;
		}

		/// <summary>
		/// Starts paging at zero with fresh lists and loads the first page. The link is disabled
		/// when AddItems reports the results used up. Returns the number of thumbnails downloaded,
		/// which is 0 if none loaded.
		/// </summary>
		public int InitDialog(List<ImageResult> imageList, ProgressBar progress)
		{
			this.offset = 0;
			this.bingImageList = imageList;
			this.coverList = new List<Bitmap>();
			this.coverSizeList = new List<string>();
			if (this.AddItems(progress))
			{
				this.linkLabel1.Enabled = false;
			}
			return this.coverList.Count;
		}

		/// <summary>
		/// Downloads up to fifteen thumbnails starting at offset. A result with no URL, or whose
		/// download returns null, is removed from bingImageList and i is stepped back, so the next
		/// result slides into the same index. Returns true when i stops at the list's end; for
		/// example, offset 15 with 20 results that all load ends at i = 20.
		/// </summary>
		private bool AddItems(ProgressBar progress)
		{
			int i = this.offset;
			while (i < this.offset + 15)
			{
				if (i == this.bingImageList.Count)
				{
					break;
				}
				Thumbnail thumbnail = this.bingImageList[i].Thumbnail;
				if (thumbnail.MediaUrl != null)
				{
					string text;
					if (thumbnail.Height != null && thumbnail.Width != null)
					{
						// Height 120 and width 90 give "120###90***" followed by the URL.
						text = thumbnail.Height.Value + "###" + thumbnail.Width.Value + "***" + thumbnail.MediaUrl;
					}
					else
					{
						// An empty string means the size is unknown, so the draw handler writes no
						// caption.
						text = "";
					}
					Bitmap imageFromWeb = this.GetImageFromWeb(thumbnail.MediaUrl);
					if (imageFromWeb != null)
					{
						this.listBox1.Items.Add(text);
						this.coverSizeList.Add(text);
						this.coverList.Add(imageFromWeb);
					}
					else
					{
						this.bingImageList.RemoveAt(i);
						i--;
					}
					// The bar only advances on odd indices, about once per two results.
					if (i % 2 != 0)
					{
						progress.PerformStep();
					}
					// Stops once coverList holds offset + 15 bitmaps, which is a full page past
					// offset.
					if (this.coverList.Count >= this.offset + 15)
					{
						break;
					}
				}
				else
				{
					this.bingImageList.RemoveAt(i);
					i--;
				}
				i++;
				if (i >= this.offset + 15)
				{
					break;
				}
			}
			return i == this.bingImageList.Count;
		}

		/// <summary>
		/// Rows hold only the current page's size strings; the draw handler finds the bitmaps
		/// through offset.
		/// </summary>
		private void UpdateListBox()
		{
			this.listBox1.Items.Clear();
			int i = this.offset;
			while (i < this.offset + 15)
			{
				if (i == this.coverSizeList.Count)
				{
					break;
				}
				this.listBox1.Items.Add(this.coverSizeList[i]);
				i++;
				if (i >= this.offset + 15)
				{
					break;
				}
			}
			this.listBox1.Invalidate();
			this.listBox1.Update();
		}

		private Bitmap GetImageFromWeb(string url)
		{
			return Module1.GetImageFromWeb(url);
		}

		/// <summary>
		/// The bitmap is drawn into the row bounds shrunk by 15 pixels on each side and moved up
		/// 10. The caption goes 96 pixels below that area. Parsing "120###90***u" gives heightEnd 3
		/// and widthEnd 8, so height is "120" and width is Substring(6, 2) = "90".
		/// </summary>
		private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
		{
			this.TopMost = false;
			e.DrawBackground();
			int index = e.Index;
			bool selected = (e.State & DrawItemState.Selected) != DrawItemState.None;
			if (index >= 0 && index < this.listBox1.Items.Count)
			{
				Graphics graphics = e.Graphics;
				Color color = selected ? Color.FromKnownColor(KnownColor.Highlight) : Color.White;
				using (SolidBrush brush = new SolidBrush(color))
				{
					graphics.FillRectangle(brush, e.Bounds);
				}
				Rectangle bounds = e.Bounds;
				bounds.Inflate(-15, -15);
				bounds.Offset(0, -10);
				int coverIndex = index + this.offset;
				if (coverIndex < this.coverList.Count)
				{
					graphics.DrawImage(this.coverList[coverIndex], bounds);
					if (string.Compare(this.coverSizeList[coverIndex], "") != 0)
					{
						string text = this.coverSizeList[coverIndex];
						int heightEnd = text.IndexOf("###");
						int widthEnd = text.IndexOf("***");
						string height = text.Substring(0, heightEnd);
						string width = text.Substring(heightEnd + 3, widthEnd - heightEnd - 3);
						Point location = bounds.Location;
						location.X -= 8;
						location.Y += 96;
						string s = "Width: " + width + " , Height: " + height;
						Font font = new Font(e.Font.FontFamily.Name, 7f);
						PointF point = location;
						graphics.DrawString(s, font, Brushes.Black, point);
						font.Dispose();
					}
					e.DrawFocusRectangle();
				}
			}
		}

		/// <summary>
		/// With no selection, DialogResult None keeps the form open. label4 holds the current page,
		/// so row 3 on page 2 maps to 3 + 30 - 15 = 18.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			int selectedIndex = this.listBox1.SelectedIndex;
			if (selectedIndex == -1)
			{
				base.DialogResult = DialogResult.None;
				MessageBox.Show("Please select one of the images in the list before clicking the OK button");
				return;
			}
			int coverIndex = selectedIndex + Convert.ToInt32(this.label4.Text) * 15 - 15;
			this.chosenImage = this.coverList[coverIndex];
			this.imageDimensions = this.coverSizeList[coverIndex];
		}

		/// <summary>
		/// Returns to the first page.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			this.offset = 0;
			this.button4.Enabled = true;
			this.button6.Enabled = true;
			this.button3.Enabled = false;
			this.button5.Enabled = false;
			this.label4.Text = "1";
			this.UpdateListBox();
		}

		/// <summary>
		/// label6 holds the number of downloaded pages; on page 3 this sets offset to 30.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			this.offset = Convert.ToInt32(this.label6.Text) * 15 - 15;
			this.button4.Enabled = false;
			this.button6.Enabled = false;
			this.button3.Enabled = true;
			this.button5.Enabled = true;
			this.label4.Text = this.label6.Text;
			this.UpdateListBox();
		}

		/// <summary>
		/// The back buttons are disabled once offset returns to 0.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			this.offset -= 15;
			this.button4.Enabled = true;
			this.button6.Enabled = true;
			if (this.offset == 0)
			{
				this.button3.Enabled = false;
				this.button5.Enabled = false;
			}
			this.label4.Text = (Convert.ToInt32(this.label4.Text) - 1).ToString();
			this.UpdateListBox();
		}

		/// <summary>
		/// The forward buttons are disabled when the next page would start at or beyond the count;
		/// with 40 thumbnails, offset 30 gives 45 &gt;= 40.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			this.offset += 15;
			this.button3.Enabled = true;
			this.button5.Enabled = true;
			if (this.offset + 15 >= this.coverSizeList.Count)
			{
				this.button4.Enabled = false;
				this.button6.Enabled = false;
			}
			this.label4.Text = (Convert.ToInt32(this.label4.Text) + 1).ToString();
			this.UpdateListBox();
		}

		/// <summary>
		/// Downloads the batch after the last page and shows it as the new last page. The link is
		/// disabled when the results run out or when the page count reaches 8. The progress bar is
		/// filled to its maximum before the progress form is disposed.
		/// </summary>
		private void linkLabel1_Click(object sender, EventArgs e)
		{
			WebSearchProgress webSearchProgress = new WebSearchProgress();
			webSearchProgress.Owner = this;
			webSearchProgress.Text = "Parsing New Results... Please Wait";
			webSearchProgress.Show();
			webSearchProgress.getProgressBar().Maximum = 12;
			webSearchProgress.getProgressBar().Step = 1;
			// With label6 at "2", downloading starts at result 30.
			this.offset = Convert.ToInt32(this.label6.Text) * 15;
			this.listBox1.Items.Clear();
			if (this.AddItems(webSearchProgress.getProgressBar()))
			{
				this.linkLabel1.Enabled = false;
			}
			this.label6.Text = (Convert.ToInt32(this.label6.Text) + 1).ToString();
			this.label4.Text = this.label6.Text;
			if (Convert.ToInt32(this.label6.Text) == 8)
			{
				this.linkLabel1.Enabled = false;
			}
			this.button4.Enabled = false;
			this.button6.Enabled = false;
			this.button3.Enabled = true;
			this.button5.Enabled = true;
			webSearchProgress.getProgressBar().Increment(webSearchProgress.getProgressBar().Maximum - webSearchProgress.getProgressBar().Value);
			webSearchProgress.Dispose();
		}

		private void ImageSearchResults_Deactivate(object sender, EventArgs e)
		{
			this.TopMost = false;
		}

		/// <summary>
		/// Managed components are disposed only when disposing is true, and base.Dispose still runs
		/// if that step throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		private ListBox listBox1;

		private Button button1;

		private Button button2;

		/// <summary>
		/// Search results still on offer. Entries that fail to load are removed, so indices shift.
		/// </summary>
		private List<ImageResult> bingImageList;

		private List<Bitmap> coverList;

		/// <summary>
		/// Parallel to coverList: the entry at each index holds that bitmap's size string, or "".
		/// </summary>
		private List<string> coverSizeList;

		private Image chosenImage;

		private string imageDimensions;

		private LinkLabel linkLabel1;

		private Label label6;

		private Label label5;

		private Label label4;

		private Label label3;

		private Button button6;

		private Button button5;

		private Button button4;

		private Button button3;

		/// <summary>
		/// Index in coverList of the first row on the shown page, kept at a multiple of 15.
		/// </summary>
		private int offset;

		private Container components;
	}
}
