namespace Evrifen.Service.Utilities.Resources
{
    public static class ImagesResources
    {
        /// <summary>
        /// Image given to a person whose page has no photo.
        /// </summary>
        public const string AvatarEmpty = "/img/avatar-empty.png";
    }
}
