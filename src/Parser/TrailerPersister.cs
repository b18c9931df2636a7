namespace CineBot.Parser
{
    using System.Collections.Generic;
    using System.Linq;

    using Common.SharedObject;

    /// <summary>
    /// Sends a batch of trailers to the service in one AddTrailers call. The constructor copies the
    /// sequence into a list. IsReady is true when at least one trailer is present.
    /// </summary>
    public class TrailerPersister : Persisters
    {
        private List<Trailer> _trailers;

        public TrailerPersister(IEnumerable<Trailer> trailers)
        {
            _trailers = trailers.ToList();
        }

        public override bool IsReady()
        {
            return _trailers.Any();
        }


        public override void Persist()
        {
            Proxy.AddTrailers(_trailers);
        }
    }
}
