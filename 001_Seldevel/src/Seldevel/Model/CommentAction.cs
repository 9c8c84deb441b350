/*
 * Kinds of change to a comment; only Create is defined.
 */
namespace Seldevel.Model
{
    public enum CommentAction
    {
        Create
    }
}
