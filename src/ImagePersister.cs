/*
 * Encodes an image as jpg at a settable quality and writes it to a file path, optionally resizing
 * it first. The resizing overload builds a scaled bitmap and passes it to the plain Save, so both
 * share one checking and writing path. Save rejects empty paths and reserved folder names before
 * it touches the disk. It encodes into memory and then writes the bytes, and maps each failed
 * write to a SavePhotoFailureReason carried by SavePhotoFailedException.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace ImageManager
{
    /// <summary>
    /// Saves images as jpg files through System.Drawing's jpg encoder.
    /// </summary>
    public class ImagePersister : IImagePersister
    {
        /// <summary>
        /// Matches a reserved device name alone or followed by a dot, case-insensitively, so "con"
        /// and "Con.txt" both match.
        /// </summary>
        private static readonly Regex ReservedName = new Regex(@"^(CON|PRN|AUX|NUL|COM[1-9]|LPT[1-9])(\.|$)", RegexOptions.IgnoreCase);

        private short quality = 90;

        /// <summary>
        /// Jpg quality from 0 to 100; 90 by default.
        /// </summary>
        public short Quality
        {
            get { return quality; }
            set
            {
                // An out-of-range value throws and leaves the previous quality in place.
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                quality = value;
            }
        }

        public void Save(Image image, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new SavePhotoFailedException(SavePhotoFailureReason.EmptyPath);
            }
            // Splitting on both separators and skipping the last segment checks only folder names,
            // never the file name: "x/con/a.jpg" reversed is a.jpg, con, x, and "con" matches.
            if (path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Reverse().Skip(1).Any(ReservedName.IsMatch))
            {
                throw new SavePhotoFailedException(SavePhotoFailureReason.FolderPathValidationReservedSystemKeyword);
            }
            // The image is fully encoded into memory before the file is opened, so an encoding
            // error is not mapped to a reason and leaves no file behind.
            using (var stream = new MemoryStream())
            using (var parameters = new EncoderParameters(1))
            {
                // The cast picks the long overload of EncoderParameter for the quality value.
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                // The codec is chosen by format, so the output is jpg whatever extension the path
                // has.
                image.Save(stream, ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid), parameters);
                try
                {
                    File.WriteAllBytes(path, stream.ToArray());
                }
                catch (Exception exception)
                {
                    throw new SavePhotoFailedException(ReasonFor(exception));
                }
            }
        }

        public void Save(Image image, string path, Size newImageSize, bool maintainAspectRatio = false)
        {
            if (maintainAspectRatio)
            {
                // The smaller ratio makes the result fit inside the requested box: 40x20 into
                // 10x10 gives min(0.25, 0.5) = 0.25 and 10x5.
                double scale = Math.Min((double)newImageSize.Width / image.Width, (double)newImageSize.Height / image.Height);
                newImageSize = new Size((int)Math.Round(image.Width * scale), (int)Math.Round(image.Height * scale));
            }
            // Without maintainAspectRatio the image is stretched to exactly newImageSize.
            using (var resized = new Bitmap(image, newImageSize))
            {
                Save(resized, path);
            }
        }

        /// <summary>
        /// Exception types are tested first. Any other IOException falls through to a lookup of its
        /// error code, and a non-IO exception gets Unknown.
        /// </summary>
        private static SavePhotoFailureReason ReasonFor(Exception exception)
        {
            switch (exception)
            {
                case DirectoryNotFoundException _:
                case FileNotFoundException _:
                    return SavePhotoFailureReason.PathNotFound;
                case ArgumentException _:
                case NotSupportedException _:
                    return SavePhotoFailureReason.InvalidPath;
                case DriveNotFoundException _:
                    return SavePhotoFailureReason.InvalidDrive;
                case UnauthorizedAccessException _:
                    return SavePhotoFailureReason.AccessDenied;
                case PathTooLongException _:
                    return SavePhotoFailureReason.PathTooLong;
            }
            // Only the low 16 bits of HResult hold the error code; non-IO exceptions yield 0,
            // which reaches the default.
            switch (exception is IOException ? exception.HResult & 0xFFFF : 0)
            {
                case 53:
                case 67:
                    return SavePhotoFailureReason.NetworkPathNotFound;
                case 1214:
                    return SavePhotoFailureReason.NetworkPathInvalid;
                case 65:
                    return SavePhotoFailureReason.NetworkPathNotAllowed;
                case 1231:
                    return SavePhotoFailureReason.NetworkLocationNotAccessable;
                case 112:
                    return SavePhotoFailureReason.DiscSpaceLessThenRequiredLimit;
                case 39:
                    return SavePhotoFailureReason.SpaceNotAvailable;
                default:
                    return SavePhotoFailureReason.Unknown;
            }
        }
    }
}
