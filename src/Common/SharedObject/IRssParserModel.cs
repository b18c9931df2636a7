namespace Common.SharedObject
{
    /// <summary>
    /// A model built from one feed item; only validated models are stored.
    /// </summary>
    public interface IRssParserModel
    {
        bool IsValidated();
    }
}
