/*
 * Turns a news tab label into a NewsType. The label is normalized once in the constructor and
 * matched against five fixed names.
 */
using Common.SharedObject.ENews;

namespace CineBot.Parser
{
    public class NewsTypeFactory
    {
        private readonly string _name;

        /// <summary>
        /// Stays Other when no name matches.
        /// </summary>
        public NewsType Type { get; private set; } = NewsType.Other;

        public NewsTypeFactory(string name)
        {
            // Trims and lower-cases the label, so " Box-Office " matches "box-office". A null name
            // throws here.
            _name = name.Trim().ToLower();

            Resolve();
        }

        private void Resolve()
        {
            if (_name == "tournages")
            {
                Type = NewsType.Tournages;
                return;
            }

            if (_name == "stars")
            {
                Type = NewsType.Stars;
                return;
            }

            if (_name == "box-office")
            {
                Type = NewsType.BoxOffice;
                return;
            }

            if (_name == "films à la tv")
            {
                Type = NewsType.FilmsATv;
                return;
            }

            if (_name == "insolite")
            {
                Type = NewsType.Insolite;
                return;
            }
        }
    }
}
