namespace Common.SharedObject.Award
{
    /// <summary>
    /// Nominated or won; each value keeps the names the page builders use for it.
    /// </summary>
    public enum AwardType
    {
        Nomination = 0,
        Nominated = 0,
        Naminate = 0,
        Win = 1,
        Won = 1,
        Gagner = 1
    }
}
