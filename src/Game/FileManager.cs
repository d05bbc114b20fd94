using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Reads and writes the game's files: absolute paths, paths under the persistent data folder, and the
    /// streaming assets (paths there may carry the "sa:" mark).
    /// </summary>
    public class FileManager : Manager
    {
        static string streamingPath(string path)
        {
            PathExtensions.isStreamingAssetsPath(path, out var rest);
            return Path.Combine(Application.streamingAssetsPath, rest ?? path);
        }
        static string persistentPath(string path) => Path.Combine(Application.persistentDataPath, path);
        public bool isFileExist(string path) => File.Exists(path);
        public bool isPersistentFileExist(string path) => File.Exists(persistentPath(path));
        public bool isStreamingBinaryFileExist(string path) => File.Exists(streamingPath(path));
        public Task<byte[]> readBinaryFile(string path) => File.ReadAllBytesAsync(path);
        public Task<byte[]> readPersistentBinaryFile(string path) => File.ReadAllBytesAsync(persistentPath(path));
        /// <summary>Throws FileNotFoundException for a missing file.</summary>
        public Task<byte[]> readStreamingBinaryFile(string path) => File.ReadAllBytesAsync(streamingPath(path));
        public Task<Stream> getFileStreamAsync(string path) => Task.FromResult<Stream>(File.OpenRead(path));
        public Task<Stream> getStreamingFileStreamAsync(string path) => Task.FromResult<Stream>(File.OpenRead(streamingPath(path)));
        public IEnumerable<string> getFiles(string directory, string pattern)
        {
            return Directory.Exists(directory) ? Directory.GetFiles(directory, pattern) : Enumerable.Empty<string>();
        }
        /// <summary>Files of a streaming assets folder, as paths relative to the streaming assets.</summary>
        public IEnumerable<string> getStreamingFiles(string directory, string pattern)
        {
            return getFiles(streamingPath(directory), pattern).Select(f => Path.GetRelativePath(Application.streamingAssetsPath, f));
        }
        public Task saveFile(string path, byte[] bytes)
        {
            prepareDirectory(path);
            return File.WriteAllBytesAsync(path, bytes);
        }
        /// <summary>Writes the texts as the file's lines.</summary>
        public Task saveFile(string path, params string[] lines)
        {
            prepareDirectory(path);
            return File.WriteAllTextAsync(path, string.Join("\n", lines));
        }
        public void deleteFile(string path)
        {
            if (File.Exists(path)) File.Delete(path);
        }
        static void prepareDirectory(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        }
    }
}
