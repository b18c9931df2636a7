/*
 * Contract for looking up stored series by page url, or by a list of links.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.ESeries;

namespace Common.Providers._Series
{
    public interface ISeriesProvider
    {
        Series GetSeriesByUrl(string url);
        List<Tuple<string, string>> GetSeriesLinkIdsByLinks(List<string> links);
    }
}
