using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Root of the main scene: holds the main manager and the screen controllers.
    /// </summary>
    public class MainSceneCtrl : MonoBehaviour
    {
        [SerializeField] Game.MainManager _game;
        public Game.MainManager game => _game;
    }
}
