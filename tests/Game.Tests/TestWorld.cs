using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh world per test: own data folders, the frame loop on this thread, the scenes started as the host does.</summary>
    public abstract class TestWorld : IDisposable
    {
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected TestWorld()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(dataPath, "data"));
            Environment.SetEnvironmentVariable("GAME_CACHE_PATH", Path.Combine(dataPath, "cache"));
            Runtime.install();
        }

        /// <summary>Starts the program as the host does and returns the main scene's root once SceneLoader has loaded it.</summary>
        protected Controllers.MainSceneCtrl startGame()
        {
            Host.Program.start();
            Controllers.MainSceneCtrl scene = null;
            Assert.True(Runtime.runUntil(() => (scene = findScene()) != null));
            return scene;
        }

        static Controllers.MainSceneCtrl findScene()
        {
            foreach (var root in Runtime.rootObjects)
                if (root.GetComponent<Controllers.MainSceneCtrl>() is Controllers.MainSceneCtrl scene) return scene;
            return null;
        }

        /// <summary>Runs frames until the condition holds; file work finishes on other threads, so this waits in real time.</summary>
        protected static void until(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!condition() && DateTime.UtcNow < deadline)
            {
                Runtime.runFrame();
                Thread.Sleep(1);
            }
            Assert.True(condition());
        }

        protected static T wait<T>(Task<T> task)
        {
            until(() => task.IsCompleted);
            return task.GetAwaiter().GetResult();
        }

        protected static void wait(Task task)
        {
            until(() => task.IsCompleted);
            task.GetAwaiter().GetResult();
        }

        public virtual void Dispose()
        {
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
