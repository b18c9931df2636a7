using System;

namespace Common.SharedObject
{
    public class Video
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public string Title { get; set; }
        public VideoType Type { get; set; }
        public int ViewNumber { get; set; }
        public TimeSpan Time { get; set; }
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// A video is kept only with a link, a title and an image.
        /// </summary>
        public bool IsComplete()
        {
            return !string.IsNullOrEmpty(Link) && !string.IsNullOrEmpty(Title) && !string.IsNullOrEmpty(Image);
        }
    }
}
