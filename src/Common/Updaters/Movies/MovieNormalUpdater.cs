using Common.Datas;
using Common.SharedObject.Cinemas;

namespace Common.Updaters.Movies
{
    /// <summary>
    /// Stores the film in place of the stored one with its id, or adds it.
    /// </summary>
    public class MovieNormalUpdater : IMovieUpdater
    {
        public void Update(Cinema film)
        {
            MongoContext.Instance.CinemaFactory.Update(film);
        }
    }
}
