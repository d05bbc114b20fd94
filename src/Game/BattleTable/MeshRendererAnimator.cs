using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>The colours an effect's mesh runs through, as gradient keys.</summary>
    public class MeshRendererAnimator : MonoBehaviour
    {
        public Gradient gradient = new Gradient();
    }
}
