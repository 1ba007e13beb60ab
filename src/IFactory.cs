/*
 * Declares a factory contract whose one method supplies an image persister.
 */
namespace ImageManager
{
    public interface IFactory
    {
        IImagePersister CreateImagePersister();
    }
}
