using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Host.Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh world per test: own data folders, the frame loop on this thread, the scenes started as the host does.</summary>
    public abstract class TestWorld : IDisposable
    {
        protected const string MENU = "MainSceneCtrl/_game/_ui/_mainUI/_mainMenu/_ui/";
        protected const string DIALOG = "MainSceneCtrl/_game/_ui/_dialog/Window/";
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

        /// <summary>The path that "~" stands for in the commands and paths given to act and text.</summary>
        protected virtual string screen => "";

        /// <summary>Typed as on the host's input, each followed by the frames its answers take.</summary>
        protected void act(params string[] commands)
        {
            foreach (var command in commands)
            {
                run(command.Replace("~", screen));
                until(() => !Runtime.context.hasPending);
                Runtime.runFrames(3);
            }
        }

        protected string text(string path) => find(path.Replace("~", screen)).GetComponent<Text>().text;

        /// <summary>Creates and saves a pool named 测试卡池 with two cards (妖精0 of attack 1, also named Fairy in en-US, and 妖精1
        /// of attack 2), each showing a picked image of its own, and a buff that adds 2 attack.</summary>
        protected Controllers.CardPoolInfo createPool(CardManager card)
        {
            card.createCardPool(out var info, out var pool);
            var poolRef = card.getLocalCardPoolReference(info.cardPoolId);
            card.setCardPoolName(info, "SOURCE", "测试卡池");
            for (int i = 0; i < 2; i++)
            {
                card.createCard(poolRef, out var define, out var skin);
                define.propDict["attack"] = i + 1;
                card.addCard(info.cardPoolId, define);
                card.addCardSkin(info.cardPoolId, skin);
                card.setCardName(poolRef, skin, "zh-CN", "妖精" + i);
                var picked = Path.Combine(dataPath, $"picked{i}.png");
                var image = new Texture2D(8, 8);
                image.SetPixels32(Enumerable.Repeat(new Color32((byte)(255 - 100 * i), 0, 0, 255), 64).ToArray());
                File.WriteAllBytes(picked, image.EncodeToPNG());
                FileDialogs.pick(picked);
                card.setCardImagePath(poolRef, skin, "zh-CN", card.getResourcePath(wait(card.selectExternalImage(512, 512))));
            }
            card.setCardName(poolRef, card.getCardSkin(poolRef, 1), "en-US", "Fairy");
            pool.buffDefineList.Add(new GeneratedBuffDefine { id = 1, cardPoolId = info.cardPoolId, propModifierList = { new AttackModifier { value = 2 } } });
            var buffSkin = new BuffSkin { buffId = 1, nameKey = "buff" };
            pool.buffSkinList.Add(buffSkin);
            card.setBuffName(poolRef, buffSkin, "zh-CN", "强化");
            Assert.True(wait(card.saveCardPool(info)));
            return info;
        }

        public virtual void Dispose()
        {
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
