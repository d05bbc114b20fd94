using System.IO;
using System.Threading.Tasks;
using TouhouHeartstone;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Downloaded resources kept on disk under the cache folder, one folder per resource type, named by id.
    /// </summary>
    public class CacheManager : Manager
    {
        static string getPath(ResourceType type, string id) => Path.Combine(Application.temporaryCachePath, type.ToString(), id);
        public bool FileExists(ResourceType type, string id) => File.Exists(getPath(type, id));
        public Task<byte[]> ReadCache(ResourceType type, string id) => File.ReadAllBytesAsync(getPath(type, id));
        public Task SaveCache(ResourceType type, string id, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(getPath(type, id)));
            return File.WriteAllBytesAsync(getPath(type, id), bytes);
        }
    }
}
