// Stand-in for LeoJHarris.FilePicker (not served here): the picker answers with the next file queued in
// StandIns.PhoneState.PickedFiles; none queued means the user cancelled.
using System.IO;
using System.Threading.Tasks;
using LeoJHarris.FilePicker.Abstractions;
using StandIns;

namespace LeoJHarris.FilePicker.Abstractions
{
    public class FileData
    {
        public FileData(string filePath) { FilePath = filePath; FileName = Path.GetFileName(filePath); }

        public string FileName { get; set; }
        public string FilePath { get; set; }

        public Stream GetStream() => File.OpenRead(FilePath);
    }
}

namespace LeoJHarris.FilePicker
{
    public static class CrossFilePicker
    {
        public static FilePickerImplementation Current { get; } = new FilePickerImplementation();
    }

    public class FilePickerImplementation
    {
        public Task<FileData> PickFileAsync() =>
            Task.FromResult(PhoneState.PickedFiles.TryDequeue(out var path) ? new FileData(path) : null);
    }
}
