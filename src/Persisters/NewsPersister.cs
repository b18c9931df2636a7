/*
 * Wraps a batch of News for one bulk AddNews call. The constructor copies the input into a new
 * list, so later changes to the source sequence do not change what is stored. IsReady is true only
 * when at least one item exists.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.ENews;

namespace Common.Persisters
{
    public class NewsPersister : Persister
    {
        private readonly List<News> _news;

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
            MongoContext.Instance.NewsCollectionFactory.AddNews(_news);
        }
    }
}
