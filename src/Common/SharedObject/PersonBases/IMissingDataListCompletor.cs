using System.Collections.Generic;

namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// Merges the people parsed for a film into its stored list.
    /// </summary>
    public interface IMissingDataListCompletor
    {
        void Complete<T>(List<T> parsed, List<T> stored) where T : PersonBase;
    }
}
