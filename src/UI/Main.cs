/*
 * display walks the four pages, calling display on the one equal to the argument and hide on the
 * rest, so a page not among the four, or null, hides all four.
 */
using BJSYGameCore.UI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The page switcher of the main UI: displaying one page hides the others.
    /// </summary>
    public class Main : MonoBehaviour
    {
        [SerializeField] private UIObject _mainMenu;
        [SerializeField] private UIObject _networkingPage;
        [SerializeField] private UIObject _aboutPage;
        [SerializeField] private UIObject _settingPage;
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
