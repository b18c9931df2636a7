/*
 * Kinds of batch, chosen from a listing page path, with None for unrecognised paths; underlying
 * values follow declaration order.
 */
using System.Runtime.Serialization;

namespace CineBot.Batch
{
    [DataContract]
    public enum BatchType
    {
        [EnumMember]
        CinemaAll,
        [EnumMember]
        CinemaAlwaysShowing,
        [EnumMember]
        CinemaReleasesOfTheWeek,
        [EnumMember]
        None,
        [EnumMember]
        CinemaNext
    }
}
