using System.Threading.Tasks;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Loads the game's own art from the streaming assets.
    /// </summary>
    public class THHResourceManager : Manager
    {
        /// <summary>The image at the path, or null when there is none.</summary>
        public async Task<Texture2D> loadTexture(string path)
        {
            if (!game.fileManager.isStreamingBinaryFileExist(path))
                return null;
            var texture = new Texture2D(2, 2);
            return texture.LoadImage(await game.fileManager.readStreamingBinaryFile(path)) ? texture : null;
        }
    }
}
