/*
 * Abstract base for series builders that hold a target Series and a page link. Unlike
 * AllocineSeriesPartBuilder, it keeps no web driver and declares SetupSeries alongside Build.
 */
using Common.SharedObject.ESeries;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public abstract class SeriesPartBuilder
    {
        #region properties

        /// <summary>
        /// Subclasses read the page contents from these protected fields, and the constructor sets
        /// only Link and Series.
        /// </summary>
        protected string CurrentHtmlPage;
        protected Series Series;

        protected HtmlNode PageResult;

        protected string Link;

        #endregion

        #region builder methods
        protected SeriesPartBuilder(Series series, string link)
        {
            Link = link;
            Series = series;
        }

        public abstract void Build();

        public abstract void SetupSeries();

        #endregion
    }
}
