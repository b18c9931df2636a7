/*
 * Whether a film is shown this week or always.
 */
namespace Common.SharedObject
{
    public enum MovieProjectedType
    {
        thisWeek,
        always
    }
}
