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
}
