using System.Collections.Generic;
using Common.SharedObject;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// The notes the site's own users gave a film, per criterion.
    /// </summary>
    public class LocalCritics
    {
        public List<EvaluatedElement> EvaluateElements { get; set; } = new List<EvaluatedElement>();
    }
}
