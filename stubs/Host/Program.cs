// The host's part of the Unity player: installs the frame loop, loads the first scene and turns typed
// commands on standard input into a player's clicks and keys.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;

namespace Host
{
    public static class Program
    {
        public const string LOADING_SCENE = "Loading";
        public const string MAIN_SCENE = "Main";

        /// <summary>
        /// What the scene files would hold: the loading scene whose loader names the main scene, and where the main
        /// scene puts what the filling alone wouldn't: the menu on the main UI's menu page, the lobby on its networking
        /// page, hint texts in their frames, the recovery panel's controls in its two stages, the lobby's rule list and
        /// password dialog, the editor's screen on the editor's object, the nested editors' card-select panel hidden,
        /// the workshop's controls on its pages and panels.
        /// </summary>
        public static void start()
        {
            Runtime.install();
            Scenes.register(LOADING_SCENE, typeof(Game.SceneLoader),
                loader => typeof(Game.SceneLoader).GetField("path", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, MAIN_SCENE));
            Scenes.register(MAIN_SCENE, typeof(Controllers.MainSceneCtrl), scene =>
            {
                // The editor's screen and its controller share one object, and it and the card popup start hidden.
                foreach (var name in new[] { "_editor", "_cardPopup" })
                {
                    var go = new GameObject(name);
                    go.SetActive(false);
                    go.transform.SetParent(scene.transform);
                    Scenes.place(typeof(Controllers.MainSceneCtrl), name, name);
                }
                scene.transform.Find("_editor").gameObject.AddComponent<UI.EditorPanel>();
            });
            Scenes.place(typeof(Controllers.MainSceneCtrl), "_menu", "_game/_ui/_mainUI/_mainMenu");
            Scenes.place(typeof(Controllers.MainSceneCtrl), "_lan", "_game/_ui/_mainUI/_networkingPage");
            foreach (var (owner, frame, fields) in new[]
            {
                (typeof(UI.PlayerInfoEditPanel), "_hintObj", new[] { "_hintText" }),
                (typeof(UI.PlayerInfoEditPanel), "_steamObject", new[] { "_steamStateText", "_steamBindButton", "_steamUnbindButton" }),
                (typeof(UI.RecoverPanel), ".", new[] { "_container1RectTransform", "_container2RectTransform" }),
                (typeof(UI.RecoverPanel), "_hint", new[] { "_hintText" }),
                (typeof(UI.RecoverPanel), "_container1RectTransform", new[] { "_emailInput", "_captchaInput", "_captchaImage", "_captchaButton", "_backButton", "_commitButton" }),
                (typeof(UI.RecoverPanel), "_container2RectTransform", new[] { "_backButton2" }),
                (typeof(UI.EditorPanel), "_cardPoolListObj", new[] { "_cardPoolListRoot", "_cardPoolListItemTemplate", "_cardPoolListWaitingObj", "_addCardPoolButton", "_importCardPoolButton" }),
                (typeof(UI.EditorPanel), "_editCardPoolPanelObj", new[] { "_cardPoolNameInputField", "_cardPoolNameLanguageDropdown", "_cardPoolImage", "_editCardPoolImageButton",
                    "_saveCardPoolButton", "_exportCardPoolButton", "_deleteCurCardPoolButton", "_returnToCardPoolViewButton", "_newCardButton", "_pasteCardButton",
                    "_ruleTypeDropdown", "_addRuleButton", "_ruleListRoot", "_ruleListItemTemplate", "_createEventRuleDialog",
                    "_dependencyListRoot", "_dependencyListItemTemplate", "_addCardPoolDepButton", "_updateCardPoolDepsButton" }),
                (typeof(UI.CardPoolEditor), "_cardPoolViewPanelObj", new[] { "_cardPoolViewPanelCtrl", "_cancelCardPoolSelectButton" }),
                (typeof(UI.CardPropertiesFoldout), "_contentsObj", new[] { "_propItemsRoot" }),
                (typeof(UI.EditorCardListItem), "_countGameObject", new[] { "_countText" }),
                (typeof(UI.CreatePropertyItemDialog), "_errorTipObj", new[] { "_errorTipText" }),
                (typeof(UI.CreateActionPortDefineDialog), "_errorTipObj", new[] { "_errorTipText" }),
                (typeof(UI.LANPanel), ".", new[] { "_roomList" }),
                (typeof(UI.LANPanel), "_roomRuleDropdownList", new[] { "_customRuleButton", "_homebrewRuleButton" }),
                (typeof(UI.LANPanel), "_passwordDialog", new[] { "_passwordInput", "_passwordConfirmButton", "_passwordCancelButton" }),
                (typeof(UI.WorkshopPanel), "_browsePage", new[] { "_sortDropdown", "_searchInput", "_homeButton", "_mineButton", "_refreshButton", "_viewingUserText", "_loadingObject", "_warningObject", "_prevPageButton", "_nextPageButton", "_pageText" }),
                (typeof(UI.WorkshopPanel), "_browsePage/_hotList", new[] { "_hotItemTemplate" }),
                (typeof(UI.WorkshopPanel), "_browsePage/_browseList", new[] { "_browseItemTemplate" }),
                (typeof(UI.WorkshopPanel), "_cardPoolDetailsPage", new[] { "_cardPoolNameText", "_cardPoolImage", "_deleteButton", "_creatorButton", "_stateText", "_cardPoolInfoTabButton", "_cardPoolCommentsTabButton", "_cardPoolInfoTab", "_cardPoolComments" }),
                (typeof(UI.WorkshopPanel), "_cardPoolDetailsPage/_cardPoolInfoTab", new[] { "_cardPoolDetailsText", "_reviewsText" }),
                (typeof(Controllers.WorkshopCtrl), "_ui/_cardPoolDetailsPage/_cardPoolInfoTab", new[] { "_cardPreviewList" }),
                (typeof(UI.WorkshopPanel), "_cardDetailsPage", new[] { "_cardInfoTabButton", "_cardCommentsTabButton", "_cardInfoTab", "_cardComments" }),
                (typeof(UI.WorkshopPanel), "_cardDetailsPage/_cardInfoTab", new[] { "_cardText", "_cardImage", "_characterImage" }),
                (typeof(UI.WorkshopPanel), "_cardDetailsPage/_cardInfoTab/_sounds", new[] { "_soundTemplate" }),
                (typeof(UI.WorkshopPanel), "_selectUploadPoolPanel", new[] { "_selectUploadPoolCloseButton" }),
                (typeof(UI.WorkshopPanel), "_selectUploadPoolPanel/_pools", new[] { "_selectUploadPoolTemplate" }),
                (typeof(UI.WorkshopPanel), "_uploadPoolPanel", new[] { "_uploadPoolImage", "_uploadPoolText", "_descriptionInput", "_agreeRuleToggle", "_ruleViewButton", "_uploadConfirmButton", "_uploadCloseButton" }),
                (typeof(UI.WorkshopPanel), "_rulePanel", new[] { "_ruleText", "_ruleCloseButton" }),
                (typeof(UI.WorkshopPanel), "_commentDialog", new[] { "_commentInput", "_positiveToggle", "_submitCommentButton", "_commentDialogCloseButton" }),
                (typeof(UI.WorkshopPanel), "_downloadButton", new[] { "_downloadButtonText" }),
            })
                foreach (var field in fields) Scenes.place(owner, field, frame + "/" + field);
            Scenes.placeHidden(typeof(UI.CardPoolEditor), "_cardPoolViewPanelObj", "_cardPoolViewPanelObj");
            Scenes.place(typeof(UI.CardPropertiesFoldout), "_propItemTemplate", "_contentsObj/_propItemTemplate", typeof(UI.PropertyItemField));
            Scenes.load(LOADING_SCENE, true);
        }

        public static int Main()
        {
            start();
            settle();
            string line;
            while (!Runtime.quitRequested && (line = Console.ReadLine()) != null)
            {
                try { run(line.Trim()); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
                settle();
            }
            return 0;
        }

        static void settle()
        {
            Runtime.runFrames(5);
            for (int i = 0; i < 300 && Runtime.context.hasPending && !Runtime.quitRequested; i++) Runtime.runFrame();
        }

        /// <summary>Runs one typed command, as the host's input loop does.</summary>
        public static void run(string line)
        {
            if (line == "") return;
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException("usage: " + parts[0] + " needs more words");
            string rest() => line.Substring(parts[0].Length).Trim();
            switch (parts[0])
            {
                case "tree": tree(); break;
                case "click": click(find(rest())); break;
                case "toggle":
                    var toggle = get<Toggle>(rest());
                    if (usable(toggle)) toggle.isOn = !toggle.isOn;
                    break;
                case "type":
                    var field = get<InputField>(arg(1));
                    if (!usable(field)) break;
                    field.text = parts.Length > 2 ? parts[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "select":
                    int cut = rest().LastIndexOf(' ');
                    var dropdown = get<Dropdown>(cut < 0 ? throw new ArgumentException("usage: select PATH INDEX") : rest().Substring(0, cut));
                    int index = int.Parse(rest().Substring(cut + 1));
                    if (index < 0 || index >= dropdown.options.Count) throw new ArgumentException("no option " + index);
                    if (usable(dropdown)) dropdown.value = index;
                    break;
                case "pick": FileDialogs.pick(rest()); break;
                case "wait": Runtime.runFrames(int.Parse(arg(1))); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }

        /// <summary>
        /// A PATH is object names joined by "/", from an active root; "name[i]" picks the i-th of siblings
        /// sharing the name, as `tree` shows them.
        /// </summary>
        public static GameObject find(string path)
        {
            var level = Runtime.rootObjects.Where(r => r.activeSelf).Select(r => r.transform).ToArray();
            Transform found = null;
            foreach (var part in path.Trim('/').Split('/'))
            {
                var m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
                string name = m.Success ? m.Groups[1].Value : part;
                found = level.Where(t => t.name == name).ElementAtOrDefault(m.Success ? int.Parse(m.Groups[2].Value) : 0)
                    ?? throw new ArgumentException("no object at " + path);
                level = found.Cast<Transform>().ToArray();
            }
            return found.gameObject;
        }

        static T get<T>(string path) where T : Component => find(path).GetComponent<T>() ?? throw new ArgumentException("no " + typeof(T).Name + " at " + path);

        /// <summary>A player reaches only what is shown and interactable; says why not.</summary>
        static bool usable(Component c)
        {
            string why = !c.gameObject.activeInHierarchy ? "hidden" : c.GetComponent<Selectable>() is Selectable s && !s.IsInteractable() ? "not interactable" : null;
            if (why != null) Console.WriteLine(c.name + " is " + why);
            return why == null;
        }

        static void click(GameObject go)
        {
            var handlers = go.GetComponents<IPointerClickHandler>();
            if (handlers.Length == 0) Console.WriteLine("nothing to click at " + go.name);
            else if (usable(go.transform))
                foreach (var h in handlers) h.OnPointerClick(new PointerEventData());
        }

        static void tree()
        {
            var roots = Runtime.rootObjects.Where(r => r.activeSelf).Select(r => r.transform).ToArray();
            foreach (var root in roots) print(root, label(root, roots));
        }

        static string label(Transform t, Transform[] siblings)
        {
            var same = siblings.Where(s => s.name == t.name).ToList();
            return same.Count > 1 ? t.name + "[" + same.IndexOf(t) + "]" : t.name;
        }

        /// <summary>Prints the object's path with its texts (Text.text, InputField.text), then its shown children.</summary>
        static void print(Transform t, string path)
        {
            var texts = t.gameObject.GetComponents<Component>()
                .Select(c => c is Text text ? text.text : c is InputField field ? field.text : null)
                .Where(s => !string.IsNullOrEmpty(s));
            Console.WriteLine(path + string.Concat(texts.Select(s => " \"" + s.Replace("\n", "\\n") + "\"")));
            var children = t.Cast<Transform>().ToArray();
            foreach (var child in children)
                if (child.gameObject.activeSelf) print(child, path + "/" + label(child, children));
        }
    }
}
