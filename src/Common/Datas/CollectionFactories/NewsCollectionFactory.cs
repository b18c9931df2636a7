using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ENews;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class NewsCollectionFactory : CollectionFactory<News>
    {
        public NewsCollectionFactory(DocumentCollection<News> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds the news whose link is not stored yet.
        /// </summary>
        public void AddNews(List<News> news)
        {
            AddUnstored(news, a => a.Link);
        }

        /// <summary>
        /// The news from start, newest first; a negative count takes them all.
        /// </summary>
        public List<News> GetNews(int start, int count)
        {
            var news = GetItems().OrderByDescending(a => a.Date).Skip(start);
            return (count < 0 ? news : news.Take(count)).ToList();
        }
    }
}
