/*
 * The languages a comment can be in; there is one value.
 */
namespace Common.SharedObject.PersonBases
{
    public enum CommentLanguage
    {
        FR
    }
}
