using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.ESeries;

namespace Common.Providers._Series
{
    public class SeriesProvider : ISeriesProvider
    {
        public Series GetSeriesByUrl(string url)
        {
            return MongoContext.Instance.SeriesFactory.GetSeriesByUrl(url);
        }

        /// <summary>
        /// The link and id of each stored series, in the order of the links given.
        /// </summary>
        public List<Tuple<string, string>> GetSeriesLinkIdsByLinks(List<string> links)
        {
            var series = MongoContext.Instance.SeriesFactory.GetItems();
            return links.Select(link => series.FirstOrDefault(a => a.Link == link)).Where(a => a != null).Select(a => Tuple.Create(a.Link, a.Id)).ToList();
        }
    }
}
