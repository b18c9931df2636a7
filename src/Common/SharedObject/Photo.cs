/*
 * Plain photo record: a link, an image, and the image's height and width.
 */
namespace Common.SharedObject
{
    public class Photo
    {
        public string Link { get; set; }
        public string Image { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }
}
