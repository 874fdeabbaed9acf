// Stand-in for the servers TalsaTro reaches on the web, none of which can be had here: the TalsaTro key
// service (keyservice.example), Google Books (www.googleapis.com), Bing image search on Azure Datamarket
// (api.datamarket.azure.com) and the image host that their answers point at (covers.example).
// One small HTTP server that the program reaches through http_proxy; it answers by the host asked for.
// Books come from catalogue.txt beside it; keys are made fresh and only the keys it issued are accepted.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace WebServices
{
    public class Server
    {
        private const String Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private readonly TcpListener listener;
        private readonly List<String[]> catalogue = new List<String[]>();
        private readonly HashSet<String> googleKeys = new HashSet<String>();
        private readonly HashSet<String> bingKeys = new HashSet<String>();
        private readonly Random random = new Random();

        public Server(int port, String cataloguePath)
        {
            foreach (String line in File.ReadAllLines(cataloguePath).Skip(1))
            {
                this.catalogue.Add(line.Split('\t'));
            }
            this.listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            this.listener.Start();
            Thread t = new Thread(this.Accept);
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            this.listener.Stop();
        }

        public static void Main(String[] args)
        {
            Server server = new Server(args.Length > 0 ? Int32.Parse(args[0]) : 8790,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.txt"));
            server.Start();
            Console.WriteLine("TalsaTro web stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this.listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { this.Handle(client); });
            }
        }

        // a request line "GET http://host/path?query HTTP/1.1" (a proxy's) or "GET /path" with a Host header
        private void Handle(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    String[] request = reader.ReadLine().Split(' ');
                    String host = "", auth = "", line;
                    while (!String.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        int colon = line.IndexOf(':');
                        String name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
                        if (name == "host") { host = value; }
                        if (name == "authorization") { auth = value; }
                    }
                    Uri uri = request[1].StartsWith("http://") ? new Uri(request[1]) : new Uri("http://" + host + request[1]);
                    int status = 200;
                    String type = "application/json; charset=utf-8";
                    byte[] body = this.Answer(uri, auth, ref status, ref type);
                    String head = String.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n",
                        status, status == 200 ? "OK" : "Error", type, body.Length);
                    byte[] all = Encoding.ASCII.GetBytes(head).Concat(body).ToArray();
                    stream.Write(all, 0, all.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        private byte[] Answer(Uri uri, String auth, ref int status, ref String type)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
            switch (uri.Host)
            {
                case "keyservice.example":
                    type = "text/xml; charset=utf-8";
                    return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string>" + this.NewKeys(query["service"] == "goo") + "</string>");
                case "www.googleapis.com":
                    // A missing key is refused here with 400, unlike Google Books, whose volume
                    // search also answers requests that carry no key.
                    if (!this.Issued(this.googleKeys, query["key"]))
                    {
                        status = 400;
                        return Json(new JObject(new JProperty("error", new JObject(new JProperty("code", 400), new JProperty("message", "API key not valid")))));
                    }
                    return Json(this.Volumes(query["q"] ?? ""));
                case "api.datamarket.azure.com":
                    String key = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':').Last() : null;
                    if (!this.Issued(this.bingKeys, key))
                    {
                        status = 401;
                        return Encoding.UTF8.GetBytes("The authorization type you provided is not supported.");
                    }
                    // The $top and $skip options, which the Bing service uses to page its results,
                    // are ignored here; twenty sizes for every matching book come back in one
                    // answer.
                    return Json(this.Images((query["Query"] ?? "").Trim('\'')));
                case "covers.example":
                    type = "image/png";
                    return Cover(Int32.Parse(query["id"]), Int32.Parse(query["w"]), Int32.Parse(query["h"]));
                default:
                    status = 404;
                    return Encoding.UTF8.GetBytes("Unknown host " + uri.Host);
            }
        }

        private static byte[] Json(JToken json)
        {
            return Encoding.UTF8.GetBytes(json.ToString());
        }

        private bool Issued(HashSet<String> keys, String key)
        {
            lock (keys)
            {
                return key != null && keys.Contains(key);
            }
        }

        // "4910***k1***...***k10***check***4911": each key hides 5 characters at 12, 22, 32 and 42, the check is k1[0] k2[1] ... k10[9]
        private String NewKeys(bool isGoogle)
        {
            HashSet<String> issued = isGoogle ? this.googleKeys : this.bingKeys;
            StringBuilder res = new StringBuilder("4910");
            String check = "";
            lock (issued)
            {
                for (int i = 0; i < 10; i++)
                {
                    String key = this.RandomText(isGoogle ? 39 : 43 + this.random.Next(2));
                    issued.Add(key);
                    String hidden = key.Substring(0, 12);
                    for (int k = 12; k < 32; k += 5)
                    {
                        hidden += this.RandomText(5) + key.Substring(k, 5);
                    }
                    hidden += key.Substring(32);
                    check += hidden[i];
                    res.Append("***" + hidden);
                }
            }
            return res + "***" + check + "***4911";
        }

        private String RandomText(int length)
        {
            lock (this.random)
            {
                return new String(Enumerable.Range(0, length).Select(i => Chars[this.random.Next(Chars.Length)]).ToArray());
            }
        }

        private static bool HasWords(String text, String words)
        {
            return words.Split(new[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries)
                .All(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        // q: isbn:N, intitle:words, inauthor:words or plain words (title or authors)
        private JObject Volumes(String q)
        {
            JArray items = new JArray();
            // Every catalogue match comes back in one answer, and totalItems is their exact count.
            // Google Books returns ten items by default, pages them with startIndex and maxResults
            // (both ignored here), and gives an estimated total.
            for (int id = 0; id < this.catalogue.Count; id++)
            {
                String[] b = this.catalogue[id];
                bool match;
                if (q.StartsWith("isbn:")) { match = q.Substring(5) == b[6] || q.Substring(5) == b[7]; }
                else if (q.StartsWith("intitle:")) { match = HasWords(b[0], q.Substring(8)); }
                else if (q.StartsWith("inauthor:")) { match = HasWords(b[1], q.Substring(9)); }
                else { match = HasWords(b[0] + " " + b[1], q); }
                if (match)
                {
                    items.Add(new JObject(new JProperty("kind", "books#volume"), new JProperty("volumeInfo", new JObject(
                        new JProperty("title", b[0]),
                        new JProperty("authors", new JArray(b[1].Split(new[] { "; " }, StringSplitOptions.None))),
                        new JProperty("publisher", b[2]),
                        new JProperty("publishedDate", b[3]),
                        new JProperty("categories", new JArray(b[4].Split(new[] { "; " }, StringSplitOptions.None))),
                        new JProperty("language", b[5]),
                        new JProperty("industryIdentifiers", new JArray(
                            new JObject(new JProperty("type", "ISBN_10"), new JProperty("identifier", b[6])),
                            new JObject(new JProperty("type", "ISBN_13"), new JProperty("identifier", b[7])))),
                        new JProperty("imageLinks", new JObject(new JProperty("thumbnail", CoverUrl(id, 128, 192))))))));
                }
            }
            JObject res = new JObject(new JProperty("kind", "books#volumes"), new JProperty("totalItems", items.Count));
            if (items.Count > 0)
            {
                res.Add("items", items);
            }
            return res;
        }

        private static String CoverUrl(int id, int w, int h)
        {
            return String.Format("http://covers.example/cover?id={0}&w={1}&h={2}", id, w, h);
        }

        // twenty sizes of a cover for each catalogue book whose title or authors hold the words
        private JObject Images(String words)
        {
            JArray results = new JArray();
            for (int id = 0; id < this.catalogue.Count; id++)
            {
                if (!HasWords(this.catalogue[id][0] + " " + this.catalogue[id][1], words))
                {
                    continue;
                }
                for (int w = 200; w < 600; w += 20)
                {
                    int h = w * 3 / 2;
                    results.Add(new JObject(new JProperty("Title", this.catalogue[id][0]), new JProperty("MediaUrl", CoverUrl(id, w, h)),
                        new JProperty("Width", w), new JProperty("Height", h),
                        new JProperty("Thumbnail", new JObject(new JProperty("MediaUrl", CoverUrl(id, 100, 150)),
                            new JProperty("Width", w / 4), new JProperty("Height", h / 4)))));
                }
            }
            return new JObject(new JProperty("d", new JObject(new JProperty("results", results))));
        }

        // a plain cover of the size asked, its colour set by the book
        private static byte[] Cover(int id, int w, int h)
        {
            using (Bitmap bmp = new Bitmap(w, h))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(60 + id * 19 % 180, 90 + id * 37 % 150, 140 + id * 53 % 110));
                    g.DrawRectangle(Pens.Black, 0, 0, w - 1, h - 1);
                }
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
