using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>The colour an effect's mesh is drawn in.</summary>
    public class MeshRendererController : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
