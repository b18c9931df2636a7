/*
 * Implements the photo factory interface by returning a new, empty Photo on every call.
 */
namespace Common.SharedObject
{
    public class PhotoObjectFactory : IPhotoFactory
    {
        public Photo CreatePhoto()
        {
            return new Photo();
        }
    }
}
