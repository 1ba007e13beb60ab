using System.Drawing;

namespace ImageManager
{
    public interface IImagePersister
    {
        /// <summary>
        /// Quality setting used by the save methods; its valid range and defaults depend on the
        /// implementation.
        /// </summary>
        short Quality { get; set; }

        /// <summary>
        /// Saves image object as a jpg file.
        /// </summary>
        /// <param name="image">Image object to saved.</param>
        /// <param name="path">Physical path including the filename.</param>
        void Save(Image image, string path);


        /// <summary>
        /// Saves image according to the input parameters.
        /// </summary>
        /// <param name="image">Image object to saved.</param>
        /// <param name="path">Physical path including the filename.</param>
        /// <param name="newImageSize">New size of the image object.</param>
        /// <param name="maintainAspectRatio">A boolean indicating whether the current aspect ratio should be maintained or not while resizing.</param>
        void Save(Image image, string path, Size newImageSize, bool maintainAspectRatio = false);
    }
}
