/*
 * Maps a news category label to a NewsType. The constructor trims and lower-cases the name, then
 * Resolve compares it exactly against five known labels; for example "  Box-Office " becomes
 * "box-office" and gives BoxOffice. Any other label leaves the default WithoutCategories.
 */
using Common.SharedObject.ENews;

namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public  class NewsTypeFactory
    {
        private readonly string _name;
        public NewsType Type { get; private set; } = NewsType.WithoutCategories;
        public NewsTypeFactory(string name)
        {
            // A null name throws here, because Trim is called on it.
            _name = name.Trim().ToLower();
            Resolve();
        }

        private void Resolve()
        {
            if (_name == "tournages")
            {
                Type = NewsType.Shootings;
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
                Type = NewsType.Tv;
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
