using UnityEngine;

namespace UI.Editor
{
    /// <summary>
    /// The panel a nested editor of the card pool editor shows an action graph in.
    /// </summary>
    public class GraphEditorPanelCtrl : MonoBehaviour
    {
    }
}
