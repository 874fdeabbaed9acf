/*
 * Holds one book's fields as plain data; it checks nothing and computes nothing.
 */
using System;
using System.Collections.Generic;

namespace TalsaTro
{
    // One book as the dialogs and the other collections see it: its lists hold names, not IDs.
    public class Book
    {
        /// <summary>
        /// Every text field except Added and Modified starts as an empty string and every list as
        /// an empty list, so they stay non-null until a caller assigns null; Id and Rating start at
        /// 0, and Cover, Added and Modified start at null.
        /// </summary>
        public Book()
        {
            this.Title = "";
            this.Authors = new List<String>();
            this.Genres = new List<String>();
            this.Tags = new List<String>();
            this.Publisher = "";
            this.Serie = "";
            this.Language = "";
            this.Format = "";
            this.Isbn10 = "";
            this.Isbn13 = "";
        }

        public long Id { get; set; }
        public String Title { get; set; }
        public List<String> Authors { get; set; }
        public List<String> Genres { get; set; }
        public List<String> Tags { get; set; }
        public String Publisher { get; set; }
        public String Serie { get; set; }
        public String Language { get; set; }
        public String Format { get; set; }
        public int Rating { get; set; }
        public String Isbn10 { get; set; }
        public String Isbn13 { get; set; }
        public byte[] Cover { get; set; }
        public String Added { get; set; }
        public String Modified { get; set; }
    }
}
