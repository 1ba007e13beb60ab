namespace ImageManager
{
    /// <summary>
    /// Hands out a new <see cref="ImagePersister"/> on each call.
    /// </summary>
    public class Factory : IFactory
    {
        public IImagePersister CreateImagePersister()
        {
            return new ImagePersister();
        }
    }
}
