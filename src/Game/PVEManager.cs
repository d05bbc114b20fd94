using System.IO;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Where the player-versus-environment mode keeps its card pools.
    /// </summary>
    public class PVEManager : Manager
    {
        [SerializeField] private string _directory = "PVE";
        public string directory => _directory;
        public string getCardPoolFileDirectory() => Path.Combine(Application.persistentDataPath, directory);
    }
}
