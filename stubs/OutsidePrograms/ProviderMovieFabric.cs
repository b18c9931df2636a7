// Stand-in for the outside film-provider parsers (GoogleMoviesParser): it only logs the parse
// it was asked for, since those providers' sites are not reachable here.
using System.Collections.Generic;
using NLog;

namespace GoogleMoviesParser
{
    public class ProviderMovieFabric
    {
        public static ProviderMovieFabric Instance { get; } = new ProviderMovieFabric();

        private readonly Dictionary<string, ProviderMovieParser> _parsers = new Dictionary<string, ProviderMovieParser>();

        public ProviderMovieParser Get(string name)
        {
            lock (_parsers)
            {
                if (!_parsers.TryGetValue(name, out var parser))
                    _parsers[name] = parser = new ProviderMovieParser(name);
                return parser;
            }
        }
    }

    public class ProviderMovieParser
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public string Name { get; }

        public ProviderMovieParser(string name)
        {
            Name = name;
        }

        public void Parse()
        {
            Logger.Info($"provider parser stand-in asked to parse with '{Name}'");
        }
    }
}
