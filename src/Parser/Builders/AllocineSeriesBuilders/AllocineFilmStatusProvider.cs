/*
 * Maps a status label to a FilmStatus value by exact, case-sensitive comparison against four
 * French labels.
 */
using Common.SharedObject;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders
{
    public class AllocineFilmStatusProvider : IFilmStatusProvider
    {
        public FilmStatus GetStatus(string tag)
        {
            switch (tag)
            {
                case "Terminée":
                    return FilmStatus.Finished;
                case "En cours":
                    return FilmStatus.InProduction;
                case "À venir":
                    return FilmStatus.Waiting;
                case "Annulée":
                    return FilmStatus.ShutDown;
                // Any other text, including null or an empty label, falls through to Unknown.
                default:
                    return FilmStatus.Unknown;
            }
        }
    }
}
