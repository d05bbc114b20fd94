/*
 * Checks how the card manager saves, reloads, names, fixes, exports and imports card pools. Most
 * tests build a pool in one game, then start a second game over the same data folder as a restart
 * and inspect what the new manager loads. startCards does the restart and, given a pool id, polls
 * until the new manager lists that pool's info, so later lookups by id can find it. wait returns a
 * task's result, and its exceptions reach the caller, so the async calls read as plain steps.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    public class CardManagerTests : TestWorld
    {
        /// <summary>
        /// Builds a manager with start. For a non-negative poolId it then blocks until that local
        /// info is present; the default of -1 skips the wait.
        /// </summary>
        static CardManager startCards(Func<CardManager> start, long poolId = -1)
        {
            var card = start();
            if (poolId >= 0) until(() => card.getLocalCardPoolInfo(poolId) != null);
            return card;
        }

        [Fact]
        public void savedPoolWithTwoCardsAndBuffLoadsBackAfterRestart()
        {
            var info = createPool(startGame().game.card);
            // A saved pool has a non-zero edit time and exactly one file under data/CardPools.
            Assert.False(info.editTime == 0);
            Assert.Single(Directory.GetFiles(Path.Combine(dataPath, "data", "CardPools")));

            // A second game over the same data folder reuses nothing from the first manager, so
            // every check below reads what was saved.
            var card = startCards(() => startGame().game.card, info.cardPoolId);
            var poolRef = card.getLocalCardPoolReference(info.cardPoolId);
            var (loadedInfo, pool) = wait(card.getOrLoadCardPool(poolRef));
            Assert.Equal("测试卡池", card.getCardPoolName(loadedInfo));
            // The cards come back in saved order with attack 1 then 2. The values are compared as
            // objects, so the expected array holds boxed ints.
            Assert.Equal(new object[] { 1, 2 }, pool.cardDefineList.Select(c => c.propDict["attack"]));
            // The name is read through card 2's skin in an explicit language, so the game's
            // current language plays no part.
            Assert.Equal("妖精1", card.getLocalizedCardName(poolRef, card.getCardSkin(poolRef, 2), "zh-CN"));
            // Single fails unless exactly one buff comes back. It must keep its generated type and
            // its one attack modifier of 2.
            var buff = Assert.IsType<GeneratedBuffDefine>(pool.buffDefineList.Single());
            Assert.Equal(2, Assert.IsType<AttackModifier>(buff.propModifierList.Single()).value);
            Assert.Equal("强化", card.getLocalizedBuffName(poolRef, card.getBuffSkin(poolRef, 1), "zh-CN"));
        }

        [Fact]
        public void cardNameFollowsTheGamesLanguage()
        {
            var game = startGame().game;
            var info = createPool(game.card);
            var poolRef = game.card.getLocalCardPoolReference(info.cardPoolId);
            // With no language argument the name follows the game's language. Before any
            // setLanguage call this gives card 1's Chinese name, and after switching to en-US it
            // gives the English one.
            Assert.Equal("妖精0", game.card.getCardName(poolRef, 1));
            game.lang.setLanguage("en-US");
            Assert.Equal("Fairy", game.card.getCardName(poolRef, 1));
            // An explicit language overrides the game's setting, so zh-CN still gives card 2's
            // Chinese name.
            Assert.Equal("妖精1", game.card.getLocalizedCardName(poolRef, game.card.getCardSkin(poolRef, 2), "zh-CN"));
        }

        [Fact]
        public void keywordsAndTagsAreTranslatedIntoTheGamesLanguage()
        {
            var game = startGame().game;
            Assert.Equal(("守卫", "妖精"), (game.card.getKeywordName("taunt"), game.card.getCardTagName("Fairy")));
            game.lang.setLanguage("en-US");
            // The null keyword keeps its slot, so names stays aligned with the input and holds
            // null there.
            game.card.getKeywordTexts(new[] { "taunt", null }, out var names, out var descs);
            Assert.Equal(new[] { "Taunt", null }, names);
            Assert.Equal("Enemies must attack characters with <b>Taunt</b> first.", descs[0]);
            // The description has two bold spans, one English and one Chinese, yet taunt comes
            // back only once.
            Assert.Equal(new[] { "taunt" }, game.card.getKeywordsInDescription("<b>Taunt</b>。<b>守卫</b>"));
            // An unknown tag gets a fallback text, and that text stays Chinese even under en-US.
            Assert.Equal(("Fairy", "未知标签"), (game.card.getCardTagName("Fairy"), game.card.getCardTagName("Robot")));
        }

        [Fact]
        public void textPoolFileIsReadLikeBinaryOne()
        {
            var card = startGame().game.card;
            var info = createPool(card);
            // Gets the pool in memory so it can be serialised by hand into the text form.
            card.tryGetCardPool(info, out var pool);
            var path = Path.Combine(dataPath, "data", "CardPools", "text.ddcp");
            // The text form is the info JSON on one line, then a newline, then the pool JSON.
            File.WriteAllText(path, JsonHelper.toJson(new SerializableCardPoolInfo(info), false) + "\n" + JsonHelper.toJson(new SerializableCardPool(pool), true));
            // Deleting the binary file leaves the text file as the only file for this pool id.
            File.Delete(card.getCardPoolPath(info));

            card = startCards(() => startGame().game.card, info.cardPoolId);
            // After the restart, the manager records the text file as the pool's path.
            Assert.Equal(path, card.getCardPoolPath(card.getLocalCardPoolReference(info.cardPoolId)));
            var (_, loaded) = wait(card.getOrLoadCardPool(card.getLocalCardPoolReference(info.cardPoolId)));
            Assert.Equal(2, loaded.cardDefineList.Count);
            Assert.Equal(2, ((GeneratedBuffDefine)loaded.buffDefineList[0]).propModifierList[0].value);
        }

        /// <summary>
        /// The attribute marks this memberless node as obsolete and gives its hint text.
        /// </summary>
        [Defines.OBSOLETENODE("换用新节点")]
        class OldNode : ActionNode { }

        [Fact]
        public void loadedPoolIsFixedAndItsObsoleteNodesNameTheirCard()
        {
            var card = startGame().game.card;
            var info = createPool(card);
            card.tryGetCardPool(info, out var pool);
            var graph = new ActionGraph();
            graph.addNode(new Defines.PLAYSOUND { id = 1 });
            graph.addNode(new OldNode { id = 2, title = "旧节点" });
            // The graph goes on the card at index 1, which has id 2, so the hint below can name
            // that card.
            pool.cardDefineList[1].effectList.Add(new GeneratedActiveEffect { graph = graph });
            Assert.True(wait(card.saveCardPool(info)));

            card = startCards(() => startGame().game.card, info.cardPoolId);
            var poolRef = card.getLocalCardPoolReference(info.cardPoolId);
            var (loadedInfo, loaded) = wait(card.getOrLoadCardPool(poolRef));
            bool fixedRaised = false;
            // The handler is attached after the load but before fixCardPool, so the flag records
            // only the fix.
            card.cardPoolFixed += () => fixedRaised = true;
            wait(card.fixCardPool(loadedInfo, loaded));
            var sound = loaded.cardDefineList[1].effectList.Single().graph.nodeList.OfType<Defines.PLAYSOUND>().Single();
            // The fix raises cardPoolFixed and sets both the display-request and resource-cached
            // flags on the sound node.
            Assert.True(fixedRaised && sound.displayRequested && sound.resourcesCached);
            // Only the obsolete node yields a hint. It carries card id 2, the node title and the
            // attribute's text.
            var hint = Assert.Single(card.getObsoleteNodeHints(loaded));
            Assert.Equal((2, "旧节点", "换用新节点"), (hint.cardId, hint.nodeName, hint.obsoleteHint));
            Assert.Equal("妖精1", card.getCardName(poolRef, hint.cardId));
        }

        [Fact]
        public void exportedPoolWithPickedImageImportsIntoFreshDataFolder()
        {
            var card = startGame().game.card;
            var info = createPool(card);
            var package = Path.Combine(dataPath, "out", "pool.dcpp");
            FileDialogs.pick(package);
            // The returned name is built from the pool's name, not from the picked file name
            // pool.dcpp.
            Assert.Equal("测试卡池.dcpp", wait(card.exportCardPool(info)));

            // Pointing GAME_DATA_PATH at an unused sub folder makes the next game start without
            // this pool.
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(dataPath, "fresh"));
            card = startGame().game.card;
            // Exporting the old info from the fresh manager yields null.
            Assert.Null(wait(card.exportCardPool(info)));
            FileDialogs.pick(package);
            Assert.True(wait(card.importCardPool()));
            var poolRef = card.getLocalCardPoolReference(info.cardPoolId);
            // The image comes from the imported package. It is an 8×8 texture whose pixel (3, 4)
            // is mostly red.
            var loaded = wait(card.loadCardImage(poolRef, 1, false));
            Assert.Equal((8, 8), (loaded.texture.width, loaded.texture.height));
            Assert.True(loaded.texture.GetPixel(3, 4).r > 0.8f);
            Assert.Equal("Fairy", card.getLocalizedCardName(poolRef, card.getCardSkin(poolRef, 1), "en-US"));
        }

        [Fact]
        public void importRefusesPoolThatIsAlreadyLocal()
        {
            var card = startGame().game.card;
            var info = createPool(card);
            // The pool is renamed in the game's current language before export, so the duplicate
            // message can name it.
            card.setCardPoolName(info, card.game.lang.getLanguage(), "妖精卡池");
            var package = Path.Combine(dataPath, "pool.dcpp");
            FileDialogs.pick(package);
            wait(card.exportCardPool(info));
            FileDialogs.pick(package);
            // Importing the package into the folder that still holds the pool fails, and the
            // dialog names both pools.
            Assert.False(wait(card.importCardPool()));
            Assert.StartsWith("导入的卡池妖精卡池与妖精卡池重复", card.game.ui.dialog.contentText.text);
        }

        [Fact]
        public void truncatedPoolFileGivesFormatErrorAndBrokenFileIsSkipped()
        {
            var info = createPool(startGame().game.card);
            var dir = Path.Combine(dataPath, "data", "CardPools");
            // A file with the pool extension but no pool content.
            File.WriteAllText(Path.Combine(dir, "broken.ddcp"), "not a pool");
            var path = Directory.GetFiles(dir, "测试卡池*").Single();
            var bytes = File.ReadAllBytes(path);
            // Cutting the last 8 bytes truncates the real pool file.
            File.WriteAllBytes(path, bytes.Take(bytes.Length - 8).ToArray());

            var card = startCards(() => startGame().game.card, info.cardPoolId);
            // The failure shows up only when the pool is loaded, as a FormatException whose
            // message holds the file path.
            var error = Assert.Throws<FormatException>(() => wait(card.getOrLoadCardPool(card.getLocalCardPoolReference(info.cardPoolId))));
            Assert.Contains(path, error.Message);
            // The truncated pool's info is still listed, since startCards found it, while the
            // broken file adds no info: one info in all.
            Assert.Single(card.getLocalCardPoolInfos());
        }
    
        [Fact]
        public void olderInfoShapeIsReadWhenNewerShapeDoesNotFit()
        {
            var card = startGame().game.card;
            // JSON with a version field and cardPoolNameKey. Parsing falls back to this older
            // shape and keeps the id, edit time and name.
            var info = card.parseCardPoolInfo("{ \"cardPoolId\" : 5, \"editTime\" : 3, \"version\" : 0.2, \"cardPoolNameKey\" : \"旧卡池\" }");
            Assert.Equal((5L, 3, "旧卡池"), (info.cardPoolId, info.editTime, card.getCardPoolName(info)));
        }

        [Fact]
        public void buffSkinAnimationAndItsColourLoadBackAfterRestart()
        {
            var card = startGame().game.card;
            card.createCardPool(out var info, out var pool);
            // An animation reference in this pool with id 3 and the name halo, reused by all three
            // places below.
            var anim = new Animations.GeneratedAnimationDefine(info.cardPoolId, 3, "halo").getDefineRef();
            var skin = new BuffSkin { buffId = 1, persistentAnimRef = new UI.PersistentAnimationRef(anim) };
            // A colour change on target index 1 with r 1, g 0.5 and b 0.
            skin.persistentAnimRef.addColorModify(new Animations.ColorModifyData { animationRef = anim, targetIndex = 1, color = new Color(1, 0.5f, 0) });
            skin.addAnimRef(new SkinAnimationRef { key = "onAdd", animRef = anim });
            pool.buffSkinList.Add(skin);
            Assert.True(wait(card.saveCardPool(info)));

            card = startCards(() => startGame().game.card, info.cardPoolId);
            var poolRef = card.getLocalCardPoolReference(info.cardPoolId);
            wait(card.getOrLoadCardPool(poolRef));
            var loaded = card.getBuffSkin(poolRef, 1);
            var modify = loaded.persistentAnimRef.getColorModifies().Single();
            // After the reload, all three references compare equal with == to the one built before
            // saving.
            Assert.True(modify.animationRef == anim && loaded.persistentAnimRef.animRef == anim && loaded.animRefs.Single().animRef == anim);
            Assert.Equal((1, 1f, 0.5f), (modify.targetIndex, modify.getColor().r, modify.getColor().g));
        }
    }
}
