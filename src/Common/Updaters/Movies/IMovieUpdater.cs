/*
 * Contract for storing one Cinema film; MovieNormalUpdater implements it.
 */
using Common.SharedObject.Cinemas;

namespace Common.Updaters.Movies
{
    public interface IMovieUpdater
    {
        void Update(Cinema film);
    }
}
