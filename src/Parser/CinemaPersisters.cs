/*
 * Saves one Cinema through the service client. An empty Id means the cinema is added; any other Id
 * means it is updated. Persist does not call IsReady itself, so callers are expected to check it
 * first.
 */
namespace CineBot.Parser
{

    using Common.SharedObject.Cinema;

    using Evrifen.Service.Utilities;

    public class CinemaPersisters : Persisters
    {
        private readonly Cinema _cinema;

        public CinemaPersisters(Cinema cinema)
        {
            this._cinema = cinema;
        }

        public override bool IsReady()
        {
            return this._cinema != null;
        }

        public override void Persist()
        {
            this.PersistAllCinema();
        }

        private void PersistAllCinema()
        {
            if (this._cinema.Id.IsNullOrEmpty())
            {
                Proxy.AddCinema(this._cinema);
            }
            else
            {
                Proxy.UpdateCinema(this._cinema);
            }
        }
    }
}
