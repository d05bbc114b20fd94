using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the managers of the game; each is a component the scene creates.
    /// </summary>
    public class MainManager : MonoBehaviour
    {
    }
}
