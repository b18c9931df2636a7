/*
 * What the value of a filmography entry holds: role, character or function.
 */
namespace Common.SharedObject.Filmographies
{
    public enum FilmographyChildLabelType
    {
        Role,
        CharacterName,
        Function
    }
}
