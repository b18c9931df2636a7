namespace Common.SharedObject.Filmographies
{
    /// <summary>
    /// The part a person had in a film; each value keeps the names the page builders use for it.
    /// </summary>
    public enum FilmographyType
    {
        Unknown = 0,
        Actor = 1,
        Acting = 1,
        Director = 2,
        Direction = 2,
        Writer = 3,
        Writing = 3,
        Producer = 4,
        Production = 4,
        Creator = 5,
        Soundtrack = 6,
        Participant = 7
    }
}
