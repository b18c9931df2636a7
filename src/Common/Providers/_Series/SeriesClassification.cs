using System.Collections.Generic;

namespace Common.Providers._Series
{
    /// <summary>
    /// The ids of the series of one ranking, in ranking order.
    /// </summary>
    public class SeriesClassification
    {
        public string Id { get; set; }
        public SeriesClassificationType Type { get; set; }
        public List<string> Series { get; set; } = new List<string>();
    }
}
