// Stand-in for UnityEngine.UI.Slider: plain value state.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = value; }
    }
}
