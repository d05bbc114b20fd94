using BJSYGameCore.UI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The page switcher of the main UI: displaying one page hides the others.
    /// </summary>
    public class Main : MonoBehaviour
    {
        [SerializeField] UIObject _mainMenu;
        [SerializeField] UIObject _networkingPage;
        [SerializeField] UIObject _aboutPage;
        [SerializeField] UIObject _settingPage;
        public UIObject MainMenu => _mainMenu;
        public UIObject NetworkingPage => _networkingPage;
        public UIObject AboutPage => _aboutPage;
        public UIObject SettingPage => _settingPage;

        public void display(UIObject page)
        {
            foreach (var p in new[] { _mainMenu, _networkingPage, _aboutPage, _settingPage })
            {
                if (p == page) p.display();
                else p.hide();
            }
        }
    }
}
