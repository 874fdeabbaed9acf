using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;

namespace TalsaTro
{
    // Helpers of the forms: list fields, typed text, filter quotes, the bottom bar look-up, images from the web.
    public static class Module1
    {
        // adds to list the IDs of a list field ("1;4;7")
        public static void SplitIds(ref List<String> list, String ids)
        {
            // Empty pieces, as from "1;;4" or a trailing ";", are skipped, and each ID is kept
            // trimmed.
            foreach (String id in ids.Split(';'))
            {
                if (id.Trim().Length > 0)
                {
                    list.Add(id.Trim());
                }
            }
        }

        // joins the items with sep, the last one with lastSep; "" for none
        public static String JoinItems(ref List<String> items, String sep, String lastSep)
        {
            // With ["a", "b", "c"], ", " and " and " this gives "a, b and c"; one item is returned
            // alone.
            if (items == null || items.Count == 0)
            {
                return "";
            }
            String res = items[0];
            for (int i = 1; i < items.Count; i++)
            {
                res += ((i == items.Count - 1) ? lastSep : sep) + items[i];
            }
            return res;
        }

        // the typed text, without the spaces around it
        public static String TrimText(String text)
        {
            return (text ?? "").Trim();
        }

        // text with each quote doubled, for a filter expression
        public static String EscapeQuotes(String text, String quote)
        {
            // With "'" as quote, "O'Hara" becomes "O''Hara", so the quote stays inside the
            // filter's literal.
            return text.Replace(quote, quote + quote);
        }

        // the bottom bar box's tag: [DataSet table, book field, general table, field type]
        public static List<String> LookupFields(String tag)
        {
            // A tag other than the three texts gives type 3; the first and third entries both come
            // from GeneralTables.
            int type;
            switch (tag)
            {
                case "type an author last name": type = 0; break;
                case "type a genre name": type = 1; break;
                case "type a publisher name": type = 2; break;
                default: type = 3; break;
            }
            return new List<String> { Collection.GeneralTables[type], Collection.GeneralFields[type], Collection.GeneralTables[type], type.ToString() };
        }

        // the image at url; null when it cannot be had
        public static Bitmap GetImageFromWeb(String url)
        {
            // Any failure, whether in the download or in reading the bytes as an image, gives
            // null.
            try
            {
                using (WebClient wc = new WebClient())
                {
                    return new Bitmap(new MemoryStream(wc.DownloadData(url)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
