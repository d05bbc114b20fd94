/*
 * Drives the action graph editor through its UI objects and checks the graphs it produces. Two
 * tests click and type through the menu, card editor and action editor by object path, save, then
 * run the result on a fresh CardEngine. The others call open to put a loop whose body sets a
 * player prop, fed by a player node, on a new effect and show it in an ActionNodeGraphCtrl, then
 * select, click, paste, delete, undo and redo through the control and check the effect's nodes and
 * connections. xUnit creates a new instance per test, so each test starts with its own empty
 * effect.
 */
using System.Linq;
using Controllers;
using TouhouCardEngine;
using TouhouHeartstone;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host.Program;

namespace Game.Tests
{
    /// <summary>The action graph editor on a card's effect: a for-loop whose body sets a player prop, fed by a third node.</summary>
    public class ActionNodeGraphTests : TestWorld
    {
        readonly GeneratedActiveEffect effect = new GeneratedActiveEffect();
        /// <summary>
        /// ctrl, loop, set and player are assigned only by open.
        /// </summary>
        ActionNodeGraphCtrl ctrl;
        ActionNode loop, set, player;

        void open()
        {
            var scene = startGame();
            var card = scene.game.card;
            // Defines come from the builtin pool through the started game's card manager.
            ActionNode node(int id) => effect.graph.createActionNode(card.getActionDefine(CardManager.builtinCardPoolReference, id));
            loop = node(212002);
            set = node(201002);
            player = node(101005);
            // The loop's body enters set and the player node feeds set's player; the tests below
            // address set's view as Node2 and the node made after open as Node4.
            effect.graph.connect(loop.getOutputPort<ControlOutput>("action"), set.getInputPort<ControlInput>("enter"));
            effect.graph.connect(player.getOutputPort<ValueOutput>("return"), set.getInputPort<ValueInput>("player"));
            var go = new GameObject("graph");
            go.transform.SetParent(scene.transform);
            ctrl = go.AddComponent<ActionNodeGraphCtrl>();
            // The graph is complete before display, so a node added later needs display called
            // again to get a view.
            wait(ctrl.display(effect));
        }

        /// <summary>
        /// Selects exactly the given nodes' views and clears every other, since copy and delete act
        /// on the selection.
        /// </summary>
        void select(params Node[] nodes)
        {
            foreach (var view in ctrl.GetComponentsInChildren<UI.NodeView>())
                view.isSelected = nodes.Contains(view.node);
        }

        /// <summary>
        /// Single requires exactly one button of that name under root; invoking onClick directly
        /// skips the pointer and interactable checks of OnPointerClick.
        /// </summary>
        static void click(Component root, string button) => root.GetComponentsInChildren<Button>().Single(b => b.name == button).onClick.Invoke();

        const string GRAPH = "MainSceneCtrl/_cardEditor/_graphEditor/_actionNodeGraph/_ui/";

        protected override string screen => GRAPH;

        /// <summary>From the menu: a new pool, a card with an effect whose graph is its entry followed by a for-loop (3 times)
        /// setting the current player's gem to the repeat count; saved, reloaded after a restart with its nodes where the editor put them
        /// and run as a card's effect runs.</summary>
        [Fact]
        public void effectGraphMadeInTheEditorRunsAfterRestart()
        {
            var scene = startGame();
            // Opens the editor and adds a pool; until then waits for the pool panel's new-card
            // button to exist before it is clicked.
            act("click MainSceneCtrl/_game/_ui/_mainUI/_mainMenu/_ui/_editorButton", "click MainSceneCtrl/_editor/_cardPoolListObj/_addCardPoolButton");
            until(() => find("MainSceneCtrl/_editor/_editCardPoolPanelObj/_newCardButton") != null);
            act("click MainSceneCtrl/_editor/_editCardPoolPanelObj/_newCardButton");
            until(() => find("MainSceneCtrl/_cardEditor/_addEffectButton") != null);
            // Three nodes are added by define id after the effect's entry, Node1, so the loop is
            // Node2, the set Node3 and the player Node4. Each link is an output button clicked and
            // then an input button: entry to loop, loop body to set, player to set's player,
            // repeatTime to set's value. Then count 3 and prop name Gem are typed, and the card
            // and the pool are saved.
            act("click MainSceneCtrl/_cardEditor/_addEffectButton", "click MainSceneCtrl/_cardEditor/_effectListItemTemplate(Clone)/_button",
                "type ~_nodeInput 212002", "click ~_addNodeButton", "type ~_nodeInput 201002", "click ~_addNodeButton",
                "type ~_nodeInput 101005", "click ~_addNodeButton", "wait 3",
                "click ~_nodeList/Node1/_portList/Out_action/_button", "click ~_nodeList/Node2/_portList/In_enter/_button",
                "click ~_nodeList/Node2/_portList/Out_action/_button", "click ~_nodeList/Node3/_portList/In_enter/_button",
                "click ~_nodeList/Node4/_portList/Out_return/_button", "click ~_nodeList/Node3/_portList/In_player/_button",
                "click ~_nodeList/Node2/_portList/Out_repeatTime/_button", "click ~_nodeList/Node3/_portList/In_value/_button",
                "type ~_nodeList/Node2/_portList/In_count/_valueInput 3", "type ~_nodeList/Node3/_portList/In_propName/_valueInput Gem",
                "click MainSceneCtrl/_cardEditor/_saveButton", "click MainSceneCtrl/_cardEditor/_closeButton", "wait 3",
                "click MainSceneCtrl/_editor/_editCardPoolPanelObj/_saveCardPoolButton");
            // Waits for the pool save to finish before starting again.
            until(() => !scene.editor.isCurrentCardPoolUnsaved());

            // A second startGame stands for the restart; the local pool list is polled until the
            // saved pool appears.
            var card = startGame().game.card;
            until(() => card.getLocalCardPoolInfos().Count() == 1);
            var (_, pool) = wait(card.getOrLoadCardPool(card.getLocalCardPoolReference(card.getLocalCardPoolInfos().Single().cardPoolId)));
            var define = pool.cardDefineList.Single();
            // Four distinct x positions show the editor's placements were saved and reloaded.
            Assert.Equal(4, define.getGeneratedEffects().Single().graph.nodes.Select(n => n.posX).Distinct().Count());
            var player = new Player();
            // Trace: the loop runs three times, setting Gem to repeatTime 1, 2 and then 3, so Gem
            // ends at 3.
            var game = new CardEngine(1, player) { currentPlayer = player };
            Assert.True(new Card(define).triggerCardDefineActiveEffect(game, define, new Card[0]).Wait(5000));
            Assert.Equal(3, player.getProp("Gem"));
        }

        /// <summary>An action made in the editor with an input n and an output result, its graph passing n from its entry
        /// to its return; used as a node that sets the current player's Fatigue to its result.</summary>
        [Fact]
        public void editorMadeActionGivesItsResultAsANode()
        {
            var scene = startGame();
            const string ACTION = "MainSceneCtrl/_actionEditor/", PORT_DIALOG = ACTION + "_createPortDialog/", NODES = ACTION + "_graphEditor/_actionNodeGraph/_ui/_nodeList/";
            act("click MainSceneCtrl/_game/_ui/_mainUI/_mainMenu/_ui/_editorButton", "click MainSceneCtrl/_editor/_cardPoolListObj/_addCardPoolButton");
            until(() => find("MainSceneCtrl/_editor/_editCardPoolPanelObj/_newCardButton") != null);
            act("click MainSceneCtrl/_editor/_editCardPoolPanelObj/_newCardButton");
            until(() => find("MainSceneCtrl/_cardEditor/_newActionButton") != null);
            // Names the action pass, gives it input n and output result through the port dialog,
            // links entry Node1's exit and n to return Node2's enter and result, and saves.
            act("click MainSceneCtrl/_cardEditor/_newActionButton", "type MainSceneCtrl/_cardEditor/_createActionDefineDialog/_nameInputField pass",
                "click MainSceneCtrl/_cardEditor/_createActionDefineDialog/_confirmButton", "click " + ACTION + "_addInputButton",
                "type " + PORT_DIALOG + "_propertyName n", "click " + PORT_DIALOG + "_confirmButton", "click " + ACTION + "_addOutputButton",
                "type " + PORT_DIALOG + "_propertyName result", "click " + PORT_DIALOG + "_confirmButton", "wait 3",
                "click " + NODES + "Node1/_portList/Out_exit/_button", "click " + NODES + "Node2/_portList/In_enter/_button",
                "click " + NODES + "Node1/_portList/Out_n/_button", "click " + NODES + "Node2/_portList/In_result/_button",
                "click " + ACTION + "_saveButton");

            var card = scene.game.card;
            // Single requires the current pool to hold exactly this one action.
            var action = card.getLocalCardPool(scene.game.editor.currentCardPoolId).actionDefineList.Single();
            // A plain ActionGraph outside the editor: the call's result feeds the current player's
            // Fatigue; trace: n 5 passes through to result 5, so Fatigue is 5.
            var graph = new ActionGraph();
            var call = graph.createActionNode(action);
            var set = graph.createActionNode(card.getActionDefine(CardManager.builtinCardPoolReference, 201002));
            call.setInputDefaultValue("n", 5);
            set.setInputDefaultValue("propName", "Fatigue");
            graph.connect(call.getOutputPort<ControlOutput>("exit"), set.getInputPort<ControlInput>("enter"));
            graph.connect(call.getOutputPort<ValueOutput>("result"), set.getInputPort<ValueInput>("value"));
            graph.connect(graph.createActionNode(card.getActionDefine(CardManager.builtinCardPoolReference, 101005)).getOutputPort<ValueOutput>("return"), set.getInputPort<ValueInput>("player"));
            var player = new Player();
            Assert.True(new CardEngine(1, player) { currentPlayer = player }.runActions(new Flow(), call.getInputPort<ControlInput>("enter")).Wait(5000));
            Assert.Equal(5, player.getProp("Fatigue"));
        }

        /// <summary>The property name of "设置卡牌属性" chosen from the list of card properties.</summary>
        [Fact]
        public void cardPropertyPortTakesTheValueChosenFromItsList()
        {
            open();
            // Added after open, so display runs again to show it as Node4.
            var setCard = effect.graph.createActionNode(ctrl.game.card.getActionDefine(CardManager.builtinCardPoolReference, 202037));
            wait(ctrl.display(effect));
            // Dropdown option 2 is checked against the property at index 1 of the translated list.
            run("select MainSceneCtrl/graph/_ui/_nodeList/Node4/_portList/In_propName/_valueDropdown 2");
            var chosen = ctrl.game.editor.getTranslatedCardProperties().ElementAt(1).value;
            // The default value must be a CardPropertySetterName wrapping the chosen value; IsType
            // fails on a plain string.
            Assert.Equal(new CardPropertySetterName(chosen), Assert.IsType<CardPropertySetterName>(setCard.getInputDefaultValue("propName", 0)));
        }

        /// <summary>Linking another player into the set's player input replaces the link; undo brings the old one back,
        /// redo replaces it again.</summary>
        [Fact]
        public void undoOfAReplacingLinkBringsTheOldLinkBack()
        {
            open();
            // A second node of the player node's define, shown as Node4.
            var other = effect.graph.createActionNode(player.define);
            wait(ctrl.display(effect));
            // Clicking an output and then an input links them; set's player input already has a
            // link from player at this point.
            run("click MainSceneCtrl/graph/_ui/_nodeList/Node4/_portList/Out_return/_button");
            run("click MainSceneCtrl/graph/_ui/_nodeList/Node2/_portList/In_player/_button");
            Node source() => effect.graph.connections.FirstOrDefault(c => c.destination.name == "player")?.source.node;
            Assert.Same(other, source());

            click(ctrl, "_undoButton");
            Assert.Same(player, source());
            click(ctrl, "_redoButton");
            Assert.Same(other, source());
        }

        [Fact]
        public void pastedNodesGetNewIdsAndKeepOnlyTheirOwnValidConnection()
        {
            open();
            // A player wired into a text input, as an older graph may hold it: the editor refuses such a link.
            effect.graph.connect(player.getOutputPort<ValueOutput>("return"), set.getInputPort<ValueInput>("propName"));
            // set and player are copied and pasted 300 units lower; loop stays unselected.
            select(set, player);
            wait(ctrl.pasteClipboard(ctrl.copySelection(), new Vector2(0, 300)));

            // The two pasted copies; their ids must differ from all three originals.
            var pasted = effect.graph.nodes.Except(new[] { loop, set, player }).ToArray();
            Assert.Equal(2, pasted.Length);
            Assert.DoesNotContain(pasted, n => new[] { loop.id, set.id, player.id }.Contains(n.id));
            // Only one connection ends at a pasted node, the copy of player into set's player: the
            // loop link is not copied since loop was not selected, and the link into propName is
            // not carried over.
            var link = Assert.Single(effect.graph.connections, c => pasted.Contains(c.destination.node));
            Assert.Equal("player", link.destination.name);
            // The link's source must be the pasted player copy itself, not the original node.
            Assert.Same(pasted.Single(n => n.id == link.source.node.id), link.source.node);
        }

        [Fact]
        public void undoOfADeleteRestoresTheNodeAndItsConnection()
        {
            open();
            select(set);
            // Deleting set removes both its connections, from loop and from player, which were the
            // graph's only ones.
            ctrl.deleteSelection();
            Assert.DoesNotContain(set, effect.graph.nodes);
            Assert.Empty(effect.graph.connections);

            // Undo brings back set, both connections and a view for it; until waits for the node
            // to return.
            click(ctrl, "_undoButton");
            until(() => effect.graph.nodes.Contains(set));
            Assert.Equal(2, effect.graph.connections.Count);
            Assert.Contains(ctrl.GetComponentsInChildren<UI.NodeView>(), v => v.node == set);
        }

        [Fact]
        public void helpPageOfANodeListsItsInputAndOutputPorts()
        {
            open();
            // Opens the loop's help page through its node view's document button.
            click(ctrl.GetComponentsInChildren<UI.NodeView>().Single(v => v.node == loop), "_documentButton");
            var page = ctrl.GetComponentInChildren<IGensoukyo.HTMLRenderer>().Html;
            // The page must carry the loop's heading and a list entry with type name for its input
            // count and for its output repeat count.
            Assert.Contains("<h2>重复动作</h2>", page);
            Assert.Contains("<li>数量(Int32)", page);
            Assert.Contains("<li>重复次数(Int32)", page);
        }
    }
}
