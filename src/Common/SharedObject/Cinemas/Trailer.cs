using System;
using Common.SharedObject;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// A trailer of a film: from the feed (link, title, date, image) or from the trailers pages.
    /// </summary>
    public class Trailer : IRssParserModel
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
        public string Image { get; set; }
        public string EntityName { get; set; }
        public string EntityLink { get; set; }
        public Video Video { get; set; }

        public Trailer()
        {
        }

        public Trailer(string link, string title, DateTime date, string image)
        {
            Link = link;
            Title = title;
            Date = date;
            Image = image;
        }

        public bool IsValidated()
        {
            return !string.IsNullOrEmpty(Link) && !string.IsNullOrEmpty(Title) && !string.IsNullOrEmpty(Image);
        }
    }
}
