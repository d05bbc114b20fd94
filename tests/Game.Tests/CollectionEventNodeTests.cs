/*
 * Builds small action graphs from node define ids and evaluates them in a game. The tests cover
 * filtering and sorting collections, events of the current turn, deck filtering, finding an event
 * by an obsolete name, card snapshots, an event var set before its event, and a map filled in a
 * loop. The three cards a, b and c are shared by the tests. value reads a node's output port
 * through game.getValue. perElement wires a reader from a collection node's element output back
 * into one of that node's inputs.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;

namespace Game.Tests
{
    /// <summary>The node library's collection, card-snapshot, event and map nodes, run as graphs.</summary>
    public class CollectionEventNodeTests : GraphWorld
    {
        /// <summary>
        /// The costs 3, 1 and 2 make sorting give b, c, a, and only a and c carry tag x. Every card
        /// has life 5.
        /// </summary>
        readonly Card a = card("a", 3, "x"), b = card("b", 1), c = card("c", 2, "x");

        static Card card(string name, int cost, params string[] tags) => new Card(new CardDefine { name = name, type = "Servant", propDict = { ["cost"] = cost, ["life"] = 5, ["tags"] = tags } });

        /// <summary>
        /// The port defaults to return. The result is untyped, so collection results are compared
        /// as object arrays.
        /// </summary>
        Task<object> value(ActionNode node, string port = "return") => game.getValue<object>(flow, node.getOutputPort<ValueOutput>(port));

        /// <summary>A node that reads the element of the collection node, wired into the collection node's input.</summary>
        ActionNode perElement(ActionNode collection, int readerId, string input, params (string, object)[] constants)
        {
            var reader = node(readerId, constants);
            // The reader takes the collection's current element as its card, and its return feeds
            // the named input, which forms a loop across the two nodes.
            wire(collection, "element", reader, "card");
            wire(reader, "return", collection, input);
            return reader;
        }

        [Fact]
        public async Task whereKeepsTaggedCardsAndOrderBySortsByCost()
        {
            var where = node(111003, ("array", new[] { a, b, c }));
            perElement(where, 102033, "condition", ("tag", new CardTagName("x")));
            var orderBy = node(111013, ("array", new[] { a, b, c }));
            perElement(orderBy, 102005, "condition");
            // Filtering keeps input order, so a comes before c and b is dropped.
            Assert.Equal(new object[] { a, c }, await value(where));
            // Sorted by cost: b (1), c (2), a (3).
            Assert.Equal(new object[] { b, c, a }, await value(orderBy));
        }

        [Fact]
        public async Task eventsOfThisTurnAreExactlyThisTurnsEvents()
        {
            // A first turn with its own damage, whose events must not appear in the results.
            await THHGame.turnStart(game, first);
            await new[] { a }.damageObsolete(game, null, 1);
            var turnStart = await THHGame.turnStart(game, second);
            var damage = (await new[] { a }.damageObsolete(game, null, 1))[0];
            // Both nodes give the second turn's start and damage in that order. The second node
            // yields records, so their eventArg values are compared.
            Assert.Equal(new object[] { turnStart, damage }, await value(node(108006)));
            Assert.Equal(new object[] { turnStart, damage }, ((EventRecord[])await value(node(109005))).Select(r => r.eventArg));
        }

        /// <summary>The deck filter binds each deck card to the node's filteringCard before the has-tag condition reads it.</summary>
        [Fact]
        public async Task theDeckFilterKeepsTheDeckCardsThatMeetTheCondition()
        {
            var deck = new Pile(nameof(PileFlag.deck), 0);
            first.addPile(game, deck);
            deck.insert(a, -1);
            deck.insert(b, -1);
            var filter = node(-7);
            var hasTag = node(102033, ("tag", new CardTagName("x")));
            wire(filter, "filteringCard", hasTag, "card");
            wire(hasTag, "return", filter, "condition");
            // head is the port wired into the filter's condition, here hasTag's return. It is
            // wrapped as a ControlInput for filterEffectiveCard.
            var head = filter.getInputPort<ControlInput>("condition").srcPort;
            // Of the two deck cards only a has tag x, so b is dropped.
            Assert.Equal(new[] { a }, await game.filterEffectiveCard(flow, b, new ControlInput(head.node, head.define), filter));
        }

        [Fact]
        public void anEventFoundByAnObsoleteNameIsTheOneOfTheReferencedPool()
        {
            var defines = new[] { new EventDefine(1, "new1", "old"), new EventDefine(2, "new2", "old") };
            // Both defines share the obsolete name old. The reference's id 2 picks the second
            // define, not the first match.
            Assert.Same(defines[1], defines.FindEventDefine(new EventReference(2, "old")));
        }

        [Fact]
        public async Task aSnapshotTakenBeforeDamageKeepsTheOldLife()
        {
            // Damage of 3 takes a from life 5 to 2.
            var damage = (await new[] { a }.damageObsolete(game, null, 3))[0];
            var snapshot = node(108008, ("card", a), ("eventArg", damage));
            var life = node(104009);
            wire(snapshot, "return", life, "card");
            // The snapshot taken at the damage event still reads 5, while the card itself now has
            // 2.
            Assert.Equal(5, await value(life));
            Assert.Equal(2, a.getCurrentLife(game));
        }

        /// <summary>An event effect on the time before damage: its graph sets the event's 伤害值 to 1.</summary>
        [Fact]
        public async Task anEventVarChangedBeforeTheEventChangesItsResult()
        {
            // The effect fires before each damage event.
            var effect = new GeneratedEventEffect { triggerTime = new EventTriggerTime(new DamageEventDefine(), EventTriggerTimeType.before) };
            var entry = new EventEntryNode { graph = effect.graph };
            effect.graph.addNode(entry);
            var set = effect.graph.createActionNode(defines[208001]);
            set.setInputDefaultValue("varName", new EventVarName(DamageEventDefine.VALUE));
            set.setInputDefaultValue("value", 1);
            var thisEvent = effect.graph.createActionNode(defines[108001]);
            // The this-event node feeds the setter's eventArg, and the entry's action port starts
            // the setter.
            effect.graph.connect(thisEvent.getOutputPort<ValueOutput>("return"), set.getInputPort<Port>("eventArg"));
            effect.graph.connect(entry.getOutputPort<ControlOutput>(EffectEntryNode.ACTION_PORT), set.getInputPort<ControlInput>("enter"));
            game.triggers.register(effect.triggerTime, e => effect.execute(game, a, null, e, null));
            var damage = (await new[] { a }.damageObsolete(game, null, 3))[0];
            // Damage of 3 was asked for, but the before-effect set the value to 1 first, so life
            // goes 5 − 1 = 4 and the event reports 1.
            Assert.Equal(4, a.getCurrentLife(game));
            Assert.Equal(1, damage.getVar<int>(DamageEventDefine.VALUE));
        }

        /// <summary>A foreach whose body sets each card's cost in a map built by createMap, then the map read back.</summary>
        [Fact]
        public async Task aMapBuiltInALoopIsReadBack()
        {
            // The map starts with a mapped to 0 and is kept in the variable named map.
            var create = node(113001, ("elements", new[] { new Pair { key = a, value = 0 } }));
            var keep = node(212004, ("variableName", "map"));
            wire(create, "return", keep, "value");
            var each = node(211001, ("array", new[] { a, b }));
            // The loop is chained after the keep node's exit, so the map variable exists before
            // the loop writes to it.
            then(keep, "exit", each);
            var set = node(213001);
            wire(node(112007, ("variableName", "map")), "return", set, "map");
            var cost = node(102005);
            wire(each, "element", cost, "card");
            wire(each, "element", set, "key");
            wire(cost, "return", set, "value");
            // The setter's return drives the loop's action, so each card is written to the map as
            // key with its cost as value.
            wire(set, "return", each, "action");
            await run(keep);
            var map = node(113003, ("map", variable("map")), ("key", a));
            // a's first value of 0 is overwritten by its cost of 3.
            Assert.Equal(3, await value(map));
            // The key order is a then b; writing a again did not add a second a.
            Assert.Equal(new object[] { a, b }, ((GraphMap)variable("map")).GetMapKeys());
        }
    }
}
