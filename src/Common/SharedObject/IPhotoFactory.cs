/*
 * Contract for making a new photo.
 */
namespace Common.SharedObject
{
    public interface IPhotoFactory
    {
        Photo CreatePhoto();
    }
}
