/*
 * Constant relative path fragments for the film listings (all, now showing, releases of the week,
 * upcoming) and for the spectator reviews path.
 */
namespace CineBot.Parser.Builders
{
    public class AllocinePagesRadicalPath
    {
        //Films
        public const string CinemaAllPath = @"/films/";

        public const string CinemaAlwaysShowingPath = @"/film/aucinema/";

        public const string CinemaReleasesOfTheWeekPath = @"/film/sorties-semaine/";

        public const string CinemaNextPath = @"/film/attendus/";

        public const string SpectatorCommentsPath = @"/critiques/spectateurs/";

    }
}
