/*
 * Stores one Cinema through MongoContext.Instance.CinemaFactory: it is added when it has no Id yet
 * and updated otherwise. IsReady only checks that a cinema was given, and Persist does not consult
 * IsReady itself.
 */
using Common.Datas;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;

namespace Common.Persisters
{
    public class CinemaPersisters : Persister
    {
        private readonly Cinema  _cinema;

        public CinemaPersisters(Cinema  cinema)
        {
            _cinema = cinema;
        }

        public override bool IsReady()
        {
            return   _cinema != null;
        }

        public override void Persist()
        {
            PersistAllCinema();
        }

        private void PersistAllCinema()
        {
            if (_cinema.Id.IsNullOrEmpty())
                MongoContext.Instance.CinemaFactory.Add(_cinema);
            else
                MongoContext.Instance.CinemaFactory.Update(_cinema);
        }
    }
}
