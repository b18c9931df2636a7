namespace Common.SharedObject.ESeries
{
    /// <summary>
    /// What a page's people, photos and videos are added to: a film, a series or a person.
    /// </summary>
    public interface IScriptedMedia
    {
        string GetLink();
    }
}
