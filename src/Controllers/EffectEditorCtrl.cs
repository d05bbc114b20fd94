using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
    /// <summary>
    /// The effect a nested editor of the card pool editor has chosen from its effect list.
    /// </summary>
    internal class EffectEditorCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        [SerializeField] private Text _effectNameText;

        private GeneratedEffect _currentEffect;

        public GeneratedEffect getCurrentEffect() => _currentEffect;

        public void display(GeneratedEffect effect)
        {
            _currentEffect = effect;
            _effectNameText.text = effect?.name ?? string.Empty;
        }
    }
}
