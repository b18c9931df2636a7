/*
 * Two steps: InitData loads persons and films, then Propage writes the photos.
 */
namespace Common.Core.PhotoPropagers
{
    public interface IPersonPhotoOnFilmsPropager
    {
        void InitData();
        void Propage();
    }
}
