/*
 * Tests ImagePersister, obtained through Factory, against real files in a temporary folder. Each
 * test writes images from a 40x20 bitmap and reads them back to check format and size. Other tests
 * compare file sizes at two qualities and check that each kind of failed save reports its expected
 * reason.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace ImageManager.Tests
{
    public class ImagePersisterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random folder, and
        /// Dispose removes it.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        private readonly IImagePersister persister = new Factory().CreateImagePersister();

        private readonly Bitmap bitmap = new Bitmap(40, 20);

        public void Dispose()
        {
            bitmap.Dispose();
            Directory.Delete(folder, true);
        }

        private string In(string name) => Path.Combine(folder, name);

        private Size SavedSize(string name)
        {
            // Disposing the loaded image releases the file so that Dispose can delete the folder.
            using (Image saved = Image.FromFile(In(name)))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
                return saved.Size;
            }
        }

        [Fact]
        public void SavesJpg()
        {
            // The .png name still yields a jpg, which SavedSize asserts.
            persister.Save(bitmap, In("a.png"));
            Assert.Equal(new Size(40, 20), SavedSize("a.png"));
        }

        [Fact]
        public void QualityInRangeSetsFileSize()
        {
            var random = new Random(1);
            // The 800 steps cover all 40x20 pixels, column i % 40 and row i / 40. The fixed seed
            // makes the noise repeatable, and noise makes file size depend on quality.
            for (int i = 0; i < 800; i++)
            {
                bitmap.SetPixel(i % 40, i / 40, Color.FromArgb(random.Next()));
            }
            persister.Quality = 10;
            persister.Save(bitmap, In("10.jpg"));
            persister.Quality = 90;
            persister.Save(bitmap, In("90.jpg"));
            Assert.True(new FileInfo(In("10.jpg")).Length < new FileInfo(In("90.jpg")).Length);
            Assert.Throws<ArgumentOutOfRangeException>(() => persister.Quality = 101);
            Assert.Throws<ArgumentOutOfRangeException>(() => persister.Quality = -1);
        }

        [Fact]
        public void SavesResized()
        {
            persister.Save(bitmap, In("a.jpg"), new Size(10, 10));
            Assert.Equal(new Size(10, 10), SavedSize("a.jpg"));
            persister.Save(bitmap, In("b.jpg"), new Size(10, 10), true);
            // 40x20 fit into 10x10 scales by 0.25, and into 80x30 by 1.5, giving 60x30.
            Assert.Equal(new Size(10, 5), SavedSize("b.jpg"));
            persister.Save(bitmap, In("c.jpg"), new Size(80, 30), true);
            Assert.Equal(new Size(60, 30), SavedSize("c.jpg"));
        }

        [Fact]
        public void FailedSaveGivesReason()
        {
            // The folder exists, so the later "con/a.jpg" case is reported by the reserved-name
            // check.
            Directory.CreateDirectory(In("con"));
            AssertFails(SavePhotoFailureReason.EmptyPath, "");
            AssertFails(SavePhotoFailureReason.PathNotFound, In("missing/a.jpg"));
            AssertFails(SavePhotoFailureReason.InvalidPath, folder + "/a\0.jpg");
            // The path is the folder itself, which is not writable as a file.
            AssertFails(SavePhotoFailureReason.AccessDenied, folder);
            AssertFails(SavePhotoFailureReason.PathTooLong, In(new string('a', 300)));
            // A write to /dev/full fails for lack of space, so this case is meaningful only where
            // that device exists.
            AssertFails(SavePhotoFailureReason.SpaceNotAvailable, "/dev/full");
            AssertFails(SavePhotoFailureReason.FolderPathValidationReservedSystemKeyword, In("con/a.jpg"));
        }

        private void AssertFails(SavePhotoFailureReason reason, string path)
        {
            var stream = new MemoryStream();
            // Round-tripping the exception through BinaryFormatter checks that
            // SavePhotoFailureReason survives serialization.
            new BinaryFormatter().Serialize(stream, Assert.Throws<SavePhotoFailedException>(() => persister.Save(bitmap, path)));
            stream.Position = 0;
            Assert.Equal(reason, ((SavePhotoFailedException)new BinaryFormatter().Deserialize(stream)).SavePhotoFailureReason);
        }
    }
}
