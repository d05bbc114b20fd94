using System;
using System.Threading.Tasks;
using UnityEngine;

namespace UI.Editor
{
    /// <summary>
    /// The panel a nested editor of the card pool editor shows an action graph in.
    /// </summary>
    public class GraphEditorPanelCtrl : MonoBehaviour
    {
        [SerializeField] private Controllers.ActionNodeGraphCtrl _actionNodeGraph;

        public event Action onEdited
        {
            add => _actionNodeGraph.OnGraphEdited += value;
            remove => _actionNodeGraph.OnGraphEdited -= value;
        }

        /// <summary>Opens the graph of an effect, an action define or a rule.</summary>
        public Task display(object editObject) => _actionNodeGraph.display(editObject);
    }
}
