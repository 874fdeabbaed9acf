// Stand-in for the Bing Search API client of Azure Datamarket (namespace Bing), which can't be had here.
// Only the members TalsaTro calls: it sends the image query over HTTP to the service root, as the real
// client does, with the account key as Basic credentials, and reads the JSON answer with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Bing
{
    public class Thumbnail
    {
        public string MediaUrl { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
    }

    public class ImageResult
    {
        public Thumbnail Thumbnail { get; set; }
    }

    public class BingSearchContainer
    {
        private readonly Uri serviceRoot;

        public BingSearchContainer(Uri serviceRoot)
        {
            this.serviceRoot = serviceRoot;
        }

        public ICredentials Credentials { get; set; }

        // the images found for query; a WebException when the service refuses it
        public List<ImageResult> Image(string query)
        {
            Uri uri = new Uri(this.serviceRoot, "Image?Query=" + Uri.EscapeDataString("'" + query + "'") + "&$format=json");
            List<ImageResult> results = new List<ImageResult>();
            using (WebClient wc = new WebClient())
            {
                NetworkCredential nc = this.Credentials.GetCredential(uri, "Basic");
                wc.Headers[HttpRequestHeader.Authorization] = "Basic " +
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(nc.UserName + ":" + nc.Password));
                wc.Encoding = Encoding.UTF8;
                foreach (JToken r in JObject.Parse(wc.DownloadString(uri))["d"]["results"])
                {
                    JToken t = r["Thumbnail"];
                    Thumbnail thumbnail = new Thumbnail();
                    thumbnail.MediaUrl = (string)t["MediaUrl"];
                    thumbnail.Width = (int?)t["Width"];
                    thumbnail.Height = (int?)t["Height"];
                    ImageResult image = new ImageResult();
                    image.Thumbnail = thumbnail;
                    results.Add(image);
                }
            }
            return results;
        }
    }
}
