/*
 * The opinions a commentator can give; None is the default.
 */
namespace Common.SharedObject.Critics
{
    public enum MovieOpinionEnum
    {
        None,
        Excellent,
        JustGood,
        Bad
    }
}
