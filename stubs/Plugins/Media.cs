// Stand-in for Xam.Plugin.Media (not served here): the camera and the gallery answer with the next file queued in
// StandIns.PhoneState (CameraPhotos, GalleryPhotos); none queued means the user cancelled. A taken photo is
// stored as the options ask, under PhoneState.DataFolder/Pictures.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using StandIns;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Medium, Full }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class MediaFile : IDisposable
    {
        bool disposed;

        public MediaFile(string path) { Path = path; }

        public string Path { get; }

        public Stream GetStream()
        {
            if (disposed) throw new ObjectDisposedException(nameof(MediaFile));
            return File.OpenRead(Path);
        }

        public void Dispose() => disposed = true;
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation
    {
        public bool IsCameraAvailable => PhoneState.HasCamera;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        /// <summary>
        /// PhotoSize is ignored: the queued file is copied unchanged, where the plugin would shrink
        /// a Medium photo.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            if (!IsCameraAvailable) throw new NotSupportedException("No camera");
            if (!PhoneState.CameraPhotos.TryDequeue(out var photo)) return Task.FromResult<MediaFile>(null);
            var folder = Path.Combine(PhoneState.DataFolder, "Pictures", options?.Directory ?? "");
            var path = Path.Combine(folder, options?.Name ?? $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}{Path.GetExtension(photo)}");
            Directory.CreateDirectory(folder);
            File.Copy(photo, path, true);
            return Task.FromResult(new MediaFile(path));
        }

        /// <summary>
        /// The queued path itself is returned, with no copy made and PhotoSize ignored.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) =>
            Task.FromResult(PhoneState.GalleryPhotos.TryDequeue(out var photo) ? new MediaFile(photo) : null);
    }
}
