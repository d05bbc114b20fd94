using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Base of every screen controller: finds the scene root above it and its main manager.
    /// </summary>
    public class GameObjectCtrl<T> : MonoBehaviour where T : MainSceneCtrl
    {
        T _scene;
        public T scene
        {
            get
            {
                if (_scene == null)
                    _scene = GetComponentInParent<T>(true);
                return _scene;
            }
        }
        public Game.MainManager game => scene.game;
    }
}
