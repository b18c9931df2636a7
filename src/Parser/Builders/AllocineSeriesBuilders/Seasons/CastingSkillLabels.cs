/*
 * Holds French role labels as plain string constants, covering acting, directing, writing,
 * producing and series creation.
 */
namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public static class CastingSkillLabels
    {
        public const string Actor = "Acteur";
        public const string Director = "Réalisateur";
        public const string Writer = "Scénariste";
        public const string Proucer = "Producteur";
        public const string Creator = "Créateur";
    }
}
