namespace CineBot.Parser
{
    using System.Collections.Generic;
    using System.Linq;

    using Common.SharedObject.ENews;

    /// <summary>
    /// Sends a batch of news to the service in one AddNews call. The constructor copies the
    /// sequence into a list, and a null sequence makes ToList throw. IsReady is true when at least
    /// one item is present.
    /// </summary>
    public class NewsPersister : Persisters
    {
        private List<News> _news;
        public NewsPersister(IEnumerable<News> news)
        {
            _news = news.ToList();
        }
        public override bool IsReady()
        {
            return _news.Any();
        }

        public override void Persist()
        {
            Proxy.AddNews(_news);
        }
    }
}
