// The host's part of the Unity player: installs the frame loop, loads the first scene and turns typed
// commands on standard input into a player's clicks and keys.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandIn;

namespace Host
{
    public static class Program
    {
        public const string LOADING_SCENE = "Loading";
        public const string MAIN_SCENE = "Main";

        /// <summary>What the scene files would hold: the loading scene whose loader names the main scene.</summary>
        public static void start()
        {
            Runtime.install();
            Scenes.register(LOADING_SCENE, typeof(Game.SceneLoader),
                loader => typeof(Game.SceneLoader).GetField("path", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, MAIN_SCENE));
            Scenes.register(MAIN_SCENE, typeof(Controllers.MainSceneCtrl));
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

        static void run(string line)
        {
            if (line == "") return;
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException("usage: " + parts[0] + " needs more words");
            switch (parts[0])
            {
                case "tree": tree(); break;
                case "click": click(find(arg(1))); break;
                case "pick": FileDialogs.pick(line.Substring(5).Trim()); break;
                case "wait": Runtime.runFrames(int.Parse(arg(1))); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }

        public static GameObject find(string path)
        {
            var parts = path.Trim('/').Split('/');
            foreach (var root in Runtime.rootObjects)
            {
                if (root.name != parts[0] || !root.activeSelf) continue;
                var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null) return t.gameObject;
            }
            throw new ArgumentException("no object at " + path);
        }

        static void click(GameObject go)
        {
            var handlers = go.GetComponents<IPointerClickHandler>();
            if (handlers.Length == 0) Console.WriteLine("nothing to click at " + go.name);
            foreach (var h in handlers) h.OnPointerClick(new PointerEventData());
        }

        static void tree()
        {
            foreach (var root in Runtime.rootObjects)
                if (root.activeSelf) print(root.transform, root.name);
        }

        static void print(Transform t, string path)
        {
            var texts = t.gameObject.GetComponents<Component>()
                .Select(c => c.GetType().GetProperty("text", typeof(string))?.GetValue(c) as string)
                .Where(s => !string.IsNullOrEmpty(s));
            Console.WriteLine(path + string.Concat(texts.Select(s => " \"" + s.Replace("\n", "\\n") + "\"")));
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) print(child, path + "/" + child.name);
        }
    }
}
