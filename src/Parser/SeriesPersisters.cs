namespace CineBot.Parser
{
    using Common.SharedObject.ESeries;

    using Evrifen.Service.Utilities;

    /// <summary>
    /// Saves one Series through the service client. An empty Id adds the series, and any other Id
    /// updates the existing record. IsReady checks only that the series is not null.
    /// </summary>
    public class SeriesPersisters : Persisters
    {
        private Series _series;
        private string _url;

        public SeriesPersisters(Series series)
        {
            this._series = series;
        }

        public override bool IsReady()
        {
            return this._series != null;
        }

        public override void Persist()
        {
            if (this._series.Id.IsNullOrEmpty())
            {
                Proxy.AddSeries(this._series);
            }
            else
            {
                Proxy.UpdateSeries(this._series);
            }
        }
    }
}
