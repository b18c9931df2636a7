/*
 * One user's note and comment on a criterion.
 */
namespace Common.SharedObject
{
    public class EvaluatedItem
    {
        public double Note { get; set; }
        public string Noter { get; set; }
        public string Comment { get; set; }
    }
}
