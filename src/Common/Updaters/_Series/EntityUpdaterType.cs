namespace Common.Updaters._Series
{
    /// <summary>
    /// The names the updaters are registered and resolved under.
    /// </summary>
    public enum EntityUpdaterType
    {
        update,
        Normal,
        MovieUpdater,
        PersonUpdater,
        Save,
        ByList,
        Cinema,
        MissingDataListCompletor
    }
}
