/*
 * Drives the in-game dialog and a multi-select dropdown the way a player would: it issues click
 * and type commands by hierarchy path, then checks which callbacks fired, what the awaited tasks
 * returned and which labels are shown. Each dialog test starts its own game from the test world.
 */
using System.Linq;
using System.Threading.Tasks;
using BJSYGameCore.UI;
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Host.Program;

namespace Game.Tests
{
    public class UITests : TestWorld
    {
        /// <summary>
        /// Prefix shared by every dialog button path below. A button name is appended to it.
        /// </summary>
        const string BUTTONS = "MainSceneCtrl/_game/_ui/_dialog/Window/Buttons/";

        [Fact]
        public async Task questionDialogAnsweredByItsButtonsCallsThatCallback()
        {
            var dialog = startGame().game.ui.dialog;
            // The dialog starts hidden, so the show calls below must be what activates it.
            Assert.False(dialog.gameObject.activeSelf);
            bool confirmed = false, cancelled = false;
            dialog.ShowQuestion("title", "content", () => confirmed = true, () => cancelled = true);
            Assert.Equal("content", dialog.contentText.text);

            // Clicking Cancel must run only the cancel callback and hide the dialog again.
            run("click " + BUTTONS + "Cancle");

            Assert.True(cancelled);
            Assert.False(confirmed);
            Assert.False(dialog.gameObject.activeSelf);
            // The task is taken before the click, so the Confirm click is what completes it with
            // true.
            var answer = dialog.ShowQuestionAsync("title", "content");
            run("click " + BUTTONS + "Confirm");
            Assert.True(await answer);
        }

        [Fact]
        public async Task optionsDialogShowsOneButtonPerOptionAndReportsClickedIndex()
        {
            var dialog = startGame().game.ui.dialog;
            // Collects the label of every button currently under the buttons container, in
            // hierarchy order.
            string[] shownLabels() => dialog.buttonsRectTransform.GetComponentsInChildren<Button>().Select(b => b.GetComponentInChildren<Text>().text).ToArray();
            var choice = dialog.ShowOptionsAsync("title", "content", new[] { "save", "discard", "cancel" });
            Assert.Equal(new[] { "save", "discard", "cancel" }, shownLabels());

            // Index 1 picks the second cloned button, "discard", so the awaited result is 1.
            run("click " + BUTTONS + "Template(Clone)[1]");

            Assert.Equal(1, await choice);
            // A second call with fewer options shows exactly two labels, so no buttons from the
            // three-option call remain.
            dialog.ShowOptions("title", "content", new[] { "yes", "no" }, null);
            Assert.Equal(new[] { "yes", "no" }, shownLabels());
        }

        [Fact]
        public void multiInputDropdownAcceptsTypedValue()
        {
            // What the missing prefab holds: the dropdown under a canvas root, its list template carrying the list.
            var tags = new GameObject("Tags");
            tags.SetActive(false);
            tags.transform.SetParent(new GameObject("Canvas").transform);
            var input = tags.AddComponent<MultiInputDropdown>();
            // The list component goes on the dropdown's template, which is found even though it is
            // inactive.
            tags.GetComponentInChildren<MultiSelectDropdown>(true).template.gameObject.AddComponent<MultiDropdownList>();
            tags.SetActive(true);
            input.setDropdownValues(new[] { "Fire" }, new[] { "fire" });
            string[] reported = null;
            input.onValueChanged += values => reported = values;

            // Opening the dropdown creates a "DropdownList" object under the canvas root, and the
            // typed text lands in its input field.
            run("click Canvas/Tags/_dropdown");
            run("type Canvas/DropdownList/_inputField ice");
            Runtime.runFrame();

            Assert.Equal(new[] { "ice" }, reported);
            var items = find("Canvas/DropdownList").GetComponentsInChildren<Toggle>();
            // The typed value is listed before the preset "Fire" option and is already ticked.
            Assert.Equal(new[] { "ice", "Fire" }, items.Select(t => t.GetComponentInChildren<Text>().text));
            Assert.True(items[0].isOn);
            run("click Canvas/DropdownList/Item1");
            // Clicking the "Fire" entry adds its value "fire" from the second array, not its
            // label.
            Assert.Equal(new[] { "ice", "fire" }, input.values);
        }
    }
}
