using System.Collections.Generic;

namespace Common.SharedObject
{
    /// <summary>
    /// The notes given by users on one kind of criterion.
    /// </summary>
    public class EvaluatedElement
    {
        public string Type { get; set; }
        public List<EvaluatedItem> Items { get; set; } = new List<EvaluatedItem>();
    }
}
