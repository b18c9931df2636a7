/*
 * Abstract base that stores a target URL; subclasses implement Load and Process(string[]) and can
 * set PageResult and HtmlPattern.
 */
using CineBot.Utilities;
using CineBot.Bulletin.Service;

namespace CineBot.ParserLib
{
    public abstract class Processor
    {
        protected readonly string Url;

        protected NodeResult PageResult;

        public string HtmlPattern { get; protected set; }
        protected Processor(string url)
        {

            this.Url = url;
        }

        public abstract void Load();

        public abstract void Process(string[] param);
    }
}
