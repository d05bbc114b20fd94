/*
 * Drives the card pool editor through its UI with scripted act commands on object paths under
 * MainSceneCtrl, then checks UI texts and the editor's current pool. openEditor starts a game,
 * runs three frames and clicks the main menu's editor button. The helpers createPool, newCard and
 * save build the state each test needs, and save waits until the editor has no unsaved changes.
 * Calling openEditor again over the same data folder acts as a restart, while a new GAME_DATA_PATH
 * gives a folder without the earlier pools.
 */
using System.IO;
using System.Linq;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Host.Program;

namespace Game.Tests
{
    /// <summary>The card pool editor driven as the host's player drives it, from the main menu's editor button.</summary>
    public class EditorTests : TestWorld
    {
        /// <summary>
        /// Object path prefixes: POOL and LIST sit under the editor root, and CARD is a root of its
        /// own.
        /// </summary>
        const string EDITOR = "MainSceneCtrl/_editor/";
        const string POOL = EDITOR + "_editCardPoolPanelObj/";
        const string LIST = EDITOR + "_cardPoolListObj/";
        const string CARD = "MainSceneCtrl/_cardEditor/";
        Controllers.MainSceneCtrl scene;

        /// <summary>
        /// Looked up again on each access, using the editor's current pool id.
        /// </summary>
        CardPool pool => scene.game.card.getLocalCardPool(scene.game.editor.currentCardPoolId);

        void openEditor()
        {
            scene = startGame();
            Runtime.runFrames(3);
            act("click MainSceneCtrl/_game/_ui/_mainUI/_mainMenu/_ui/_editorButton");
        }

        void createPool(string name)
        {
            // Adds a pool, then types its name into the pool panel.
            act("click " + LIST + "_addCardPoolButton", "type " + POOL + "_cardPoolNameInputField " + name);
        }

        void save()
        {
            act("click " + POOL + "_saveCardPoolButton");
            // Blocks until the save finishes, so the checks after it see the saved state.
            until(() => !scene.editor.isCurrentCardPoolUnsaved());
        }

        /// <summary>Pool A saved, then Pool B made with Pool A as its dependency and saved.</summary>
        void poolBDependingOnPoolA()
        {
            openEditor();
            createPool("Pool A");
            save();
            act("click " + POOL + "_returnToCardPoolViewButton");
            createPool("Pool B");
            // Toggling the pool item clone and confirming adds it as Pool B's dependency.
            act("click " + POOL + "_addCardPoolDepButton", "toggle MainSceneCtrl/_cardPoolMultiSelectPanel/_poolItemTemplate(Clone)",
                "click MainSceneCtrl/_cardPoolMultiSelectPanel/_confirmButton");
            save();
        }

        void newCard(string name)
        {
            act("click " + POOL + "_newCardButton", "type " + CARD + "_nameInputField " + name, "click " + CARD + "_saveButton");
        }

        [Fact]
        public void createdPoolWithCardAndActionIsListedAndOpensAfterRestart()
        {
            openEditor();
            createPool("Pool One");
            newCard("Fairy");
            // Creates the action heal with one input, amount, then saves and closes the action
            // editor and the card editor before the pool is saved.
            act("click " + CARD + "_newActionButton", "type " + CARD + "_createActionDefineDialog/_nameInputField heal",
                "click " + CARD + "_createActionDefineDialog/_confirmButton", "click MainSceneCtrl/_actionEditor/_addInputButton",
                "type MainSceneCtrl/_actionEditor/_createPortDialog/_propertyName amount", "click MainSceneCtrl/_actionEditor/_createPortDialog/_confirmButton",
                "click MainSceneCtrl/_actionEditor/_saveButton", "click MainSceneCtrl/_actionEditor/_closeButton", "click " + CARD + "_closeButton");
            save();

            // A second openEditor over the same folder checks what was saved.
            openEditor();
            Assert.Equal("Pool One", text(LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)/_nameText"));
            act("click " + LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)/_button");
            Assert.Equal("Fairy", text(EDITOR + "_cardPoolViewPanelCtrl/_cardListItemTemplate(Clone)/_card/_nameText"));
            var action = Assert.IsType<GeneratedActionDefine>(Assert.Single(pool.actionDefineList));
            // No type was chosen for amount, yet it comes back as int.
            Assert.Equal(("heal", typeof(int)), (action.name, action.inputs.Single(p => p.name == "amount").type));
        }

        [Fact]
        public void pastedCardTakesCopyOfItsBuffWhenAsked()
        {
            openEditor();
            createPool("Pool One");
            newCard("Fairy");
            // Makes the buff Shield, then gives the card a property shield of dropdown option 2
            // with value 1, then copies the card and pastes it into the pool.
            act("click " + CARD + "_newBuffButton", "type MainSceneCtrl/_buffEditor/_nameInputField Shield",
                "click MainSceneCtrl/_buffEditor/_saveButton", "click MainSceneCtrl/_buffEditor/_closeButton",
                "click " + CARD + "_addPropertyButton", "type " + CARD + "_createPropertyItemDialog/_propertyName shield",
                "select " + CARD + "_createPropertyItemDialog/_typeDropdown 2", "click " + CARD + "_createPropertyItemDialog/_confirmButton",
                "type " + CARD + "_propertiesFoldout/_contentsObj/_propItemsRoot/_propItemTemplate(Clone)/_valueInputField 1",
                "click " + CARD + "_saveButton", "click " + CARD + "_copyButton", "click " + CARD + "_closeButton",
                "click " + POOL + "_pasteCardButton");
            // The paste asks in a dialog that names the buff, and confirming gives the pasted card
            // its own copy of it.
            Assert.Contains("Shield", text(DIALOG + "Content"));
            act("click " + DIALOG + "Buttons/Confirm");

            Assert.Equal(2, pool.buffDefineList.Count);
            // The pasted card at index 1 points to the new buff id 2, while the original still
            // points to buff 1.
            Assert.Equal(new BuffReference(pool.cardDefineList[0].cardPoolId, 2), pool.cardDefineList[1].propDict["shield"]);
            Assert.Equal(new BuffReference(pool.cardDefineList[0].cardPoolId, 1), pool.cardDefineList[0].propDict["shield"]);
        }

        [Fact]
        public void dependencyThatLeadsBackIsRefused()
        {
            poolBDependingOnPoolA();
            // Opens the first list item, Pool A, and tries to add Pool B as its dependency.
            act("click " + POOL + "_returnToCardPoolViewButton", "click " + LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)[0]/_button",
                "click " + POOL + "_addCardPoolDepButton", "toggle MainSceneCtrl/_cardPoolMultiSelectPanel/_poolItemTemplate(Clone)",
                "click MainSceneCtrl/_cardPoolMultiSelectPanel/_confirmButton");

            // The refusal lists Pool B as the dependency that leads back to Pool A.
            Assert.Equal("以下卡池依赖包含对该卡池的依赖，会导致卡池循环依赖：\nPool B\n请取消该依赖后再试。", text(DIALOG + "Content"));
            Assert.True(find("MainSceneCtrl/_cardPoolMultiSelectPanel").activeSelf);
            // The selection panel stays open and no dependency entry is active.
            Assert.DoesNotContain(find(POOL + "_dependencyListRoot").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
        }

        [Fact]
        public void sourceNameWithFileNameCharacterIsNotSaved()
        {
            openEditor();
            createPool("Bad/Name");
            act("click " + POOL + "_saveCardPoolButton");

            Assert.Equal("无法保存卡池：卡池名称中包含非法字符。", text(DIALOG + "Content"));
            // The name with a slash is refused, and no pool file exists anywhere under data.
            Assert.Empty(Directory.GetFiles(Path.Combine(dataPath, "data"), "*.ddcp", SearchOption.AllDirectories));
        }

        [Fact]
        public void failedSaveBeforeLeavingKeepsThePoolAndItsEdit()
        {
            var picked = Path.Combine(dataPath, "cover.png");
            openEditor();
            File.WriteAllBytes(picked, new Texture2D(8, 8).EncodeToPNG());
            createPool("Pool One");
            save();
            var textures = Path.Combine(dataPath, "data", "Textures");
            // Replacing the Textures folder with a file of the same name means nothing can be
            // written into Textures.
            Directory.Delete(textures, true);
            File.WriteAllText(textures, "");
            // Renames the pool, picks a cover and tries to leave. Returning raises a dialog, and
            // its first button is clicked.
            act("type " + POOL + "_cardPoolNameInputField Pool Two", "pick " + picked, "click " + POOL + "_editCardPoolImageButton",
                "click " + EDITOR + "_returnButton", "click " + DIALOG + "Buttons/Template(Clone)[0]");

            // The editor stays on this pool and the typed name is kept.
            Assert.True(find(POOL).activeInHierarchy);
            Assert.Equal("Pool Two", find(POOL + "_cardPoolNameInputField").GetComponent<InputField>().text);
        }

        [Fact]
        public void exportedPoolImportsBackAfterItIsDeleted()
        {
            var package = Path.Combine(dataPath, "out", "pool.dcpp");
            openEditor();
            createPool("Pool One");
            newCard("Fairy");
            act("click " + CARD + "_closeButton");
            save();
            act("pick " + package, "click " + POOL + "_exportCardPoolButton");
            // The export writes the package at the picked path and finishes later, so the test
            // polls for the file.
            until(() => File.Exists(package));
            // The message names the package after the pool, not the picked file.
            Assert.Equal("卡池已导出至 Pool One.dcpp", text(DIALOG + "Content"));
            // Confirms the message, deletes the pool and confirms the deletion, which leaves no
            // local pools.
            act("click " + DIALOG + "Buttons/Confirm", "click " + POOL + "_deleteCurCardPoolButton", "click " + DIALOG + "Buttons/Confirm");
            Assert.Empty(scene.game.card.getLocalCardPoolInfos());

            act("pick " + package, "click " + LIST + "_importCardPoolButton", "click " + DIALOG + "Buttons/Confirm",
                "click " + LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)/_button");
            Assert.Equal("Pool One", find(POOL + "_cardPoolNameInputField").GetComponent<InputField>().text);
            Assert.Equal("Fairy", text(EDITOR + "_cardPoolViewPanelCtrl/_cardListItemTemplate(Clone)/_card/_nameText"));
        }

        [Fact]
        public void coverPickedInEditorTravelsWithExportedPool()
        {
            var picked = Path.Combine(dataPath, "cover.png");
            var package = Path.Combine(dataPath, "out", "pool.dcpp");
            var image = new Texture2D(8, 8);
            // All 64 pixels of the 8×8 image are opaque red.
            image.SetPixels32(Enumerable.Repeat(new Color32(255, 0, 0, 255), 64).ToArray());
            openEditor();
            File.WriteAllBytes(picked, image.EncodeToPNG());
            createPool("Pool One");
            act("pick " + picked, "click " + POOL + "_editCardPoolImageButton");
            save();
            act("pick " + package, "click " + POOL + "_exportCardPoolButton");
            until(() => File.Exists(package));
            // Deleting the picked file leaves the package as the only source of the cover.
            File.Delete(picked);

            System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(dataPath, "fresh"));
            openEditor();
            act("pick " + package, "click " + LIST + "_importCardPoolButton", "click " + DIALOG + "Buttons/Confirm");
            // The import finishes later, so the test waits for a list item to become active before
            // clicking it.
            until(() => find(LIST + "_cardPoolListRoot").transform.Cast<Transform>().Any(t => t.gameObject.activeSelf));
            act("click " + LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)/_button");
            var cover = find(POOL + "_cardPoolImage").GetComponent<Image>().sprite;
            Assert.NotNull(cover);
            Assert.Equal((8, 8), (cover.texture.width, cover.texture.height));
            // The imported cover is the same 8×8 red image.
            Assert.True(cover.texture.GetPixel(3, 4).r > 0.8f);
        }

        [Fact]
        public void discardedBuffEditIsGoneWhenBuffIsOpenedAgain()
        {
            const string BUFF = "MainSceneCtrl/_buffEditor/";
            const string PROP = CARD + "_propertiesFoldout/_contentsObj/_propItemsRoot/_propItemTemplate(Clone)/";
            openEditor();
            createPool("Pool One");
            newCard("Fairy");
            // Temp is typed in the reopened buff editor, which is then closed without saving, and
            // the buff is opened again.
            act("click " + CARD + "_newBuffButton", "type " + BUFF + "_nameInputField Shield", "click " + BUFF + "_saveButton", "click " + BUFF + "_closeButton",
                "click " + CARD + "_addPropertyButton", "type " + CARD + "_createPropertyItemDialog/_propertyName shield",
                "select " + CARD + "_createPropertyItemDialog/_typeDropdown 2", "click " + CARD + "_createPropertyItemDialog/_confirmButton",
                "type " + PROP + "_valueInputField 1", "click " + PROP + "_openButton",
                "type " + BUFF + "_nameInputField Temp", "click " + BUFF + "_closeButton", "click " + PROP + "_openButton");

            // The title shows the saved name Shield between dots, so the discarded edit is gone.
            Assert.Equal("· Shield ·", text(BUFF + "_titleText"));
        }

        [Fact]
        public void resavedDependencyIsNotOfferedAgain()
        {
            poolBDependingOnPoolA();
            // Renames Pool A to Pool A2 and saves it.
            act("click " + POOL + "_returnToCardPoolViewButton", "click " + LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)[0]/_button",
                "type " + POOL + "_cardPoolNameInputField Pool A2");
            save();
            // Opens the second list item and its dependency picker.
            act("click " + POOL + "_returnToCardPoolViewButton", "click " + LIST + "_cardPoolListRoot/_cardPoolListItemTemplate(Clone)[1]/_button",
                "click " + POOL + "_addCardPoolDepButton");

            Assert.True(find("MainSceneCtrl/_cardPoolMultiSelectPanel").activeSelf);
            // The panel opens but shows no active pool item, so Pool A2 is not offered again.
            Assert.DoesNotContain(find("MainSceneCtrl/_cardPoolMultiSelectPanel").transform.Cast<Transform>(), t => t.gameObject.activeSelf && t.name == "_poolItemTemplate(Clone)");
        }
    }
}
