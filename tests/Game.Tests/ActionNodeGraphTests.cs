using System.Linq;
using Controllers;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The action graph editor on a card's effect: a for-loop whose body sets a player prop, fed by a third node.</summary>
    public class ActionNodeGraphTests : TestWorld
    {
        readonly GeneratedActiveEffect effect = new GeneratedActiveEffect();
        ActionNodeGraphCtrl ctrl;
        ActionNode loop, set, player;

        void open()
        {
            var scene = startGame();
            var card = scene.game.card;
            ActionNode node(int id) => effect.graph.createActionNode(card.getActionDefine(CardManager.builtinCardPoolReference, id));
            loop = node(212002);
            set = node(201002);
            player = node(101005);
            effect.graph.connect(loop.getOutputPort<ControlOutput>("action"), set.getInputPort<ControlInput>("enter"));
            effect.graph.connect(player.getOutputPort<ValueOutput>("return"), set.getInputPort<ValueInput>("player"));
            var go = new GameObject("graph");
            go.transform.SetParent(scene.transform);
            ctrl = go.AddComponent<ActionNodeGraphCtrl>();
            wait(ctrl.display(effect));
        }

        void select(params Node[] nodes)
        {
            foreach (var view in ctrl.GetComponentsInChildren<UI.NodeView>())
                view.isSelected = nodes.Contains(view.node);
        }

        static void click(Component root, string button) => root.GetComponentsInChildren<Button>().Single(b => b.name == button).onClick.Invoke();

        [Fact]
        public void pastedNodesGetNewIdsAndKeepOnlyTheirOwnConnection()
        {
            open();
            select(set, player);
            wait(ctrl.pasteClipboard(ctrl.copySelection(), new Vector2(0, 300)));

            var pasted = effect.graph.nodes.Except(new[] { loop, set, player }).ToArray();
            Assert.Equal(2, pasted.Length);
            Assert.DoesNotContain(pasted, n => new[] { loop.id, set.id, player.id }.Contains(n.id));
            var link = Assert.Single(effect.graph.connections, c => pasted.Contains(c.destination.node));
            Assert.Same(pasted.Single(n => n.id == link.source.node.id), link.source.node);
            Assert.Equal(3, effect.graph.connections.Count);
        }

        [Fact]
        public void undoOfADeleteRestoresTheNodeAndItsConnection()
        {
            open();
            select(set);
            ctrl.deleteSelection();
            Assert.DoesNotContain(set, effect.graph.nodes);
            Assert.Empty(effect.graph.connections);

            click(ctrl, "_undoButton");
            until(() => effect.graph.nodes.Contains(set));
            Assert.Equal(2, effect.graph.connections.Count);
            Assert.Contains(ctrl.GetComponentsInChildren<UI.NodeView>(), v => v.node == set);
        }

        [Fact]
        public void helpPageOfANodeListsItsInputAndOutputPorts()
        {
            open();
            click(ctrl.GetComponentsInChildren<UI.NodeView>().Single(v => v.node == loop), "_documentButton");
            var page = ctrl.GetComponentInChildren<IGensoukyo.HTMLRenderer>().Html;
            Assert.Contains("<h2>重复动作</h2>", page);
            Assert.Contains("<li>数量(Int32)", page);
            Assert.Contains("<li>重复次数(Int32)", page);
        }
    }
}
