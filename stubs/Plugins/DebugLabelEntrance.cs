// Stand-in for the debug label entrance of the game's utility library: a component switched on and off with the menu.
using UnityEngine;

namespace BelvoTro.Utilities
{
    public class DebugLabelEntrance : MonoBehaviour
    {
        public void setEnabled(bool value)
        {
            enabled = value;
        }
    }
}
