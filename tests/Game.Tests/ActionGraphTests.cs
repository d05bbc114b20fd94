/*
 * Runs small action graphs on the card engine and checks what they leave behind: loop break and
 * continue, do-until limits, a seeded random integer, a hand-built action called as a node, a
 * selection answered later, player props, losing and a card move. Most tests make nodes by define
 * id through GraphWorld's node helper, link value ports with wire and control ports with then,
 * start at one node with run, and read the results through variable or a prop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TouhouCardEngine;
using Xunit;

namespace Game.Tests
{
    public class ActionGraphTests : GraphWorld
    {
        /// <summary>Marks temp variable "3", then for i in 1..5: when variable i is set, runs the control node;
        /// after that, sets variable i to "ran". After the loop, sets "after".</summary>
        ActionNode loopMeetingMarkAtThree(int controlNodeId)
        {
            // Set before the loop, so "3" is the only variable that exists when its iteration
            // reads it.
            var mark = node(212004, ("variableName", "3"), ("value", "mark"));
            var loop = node(212002, ("count", 5));
            var branch = node(212001);
            var read = node(112007);
            var notExists = node(112009);
            var tail = node(212004, ("value", "ran"));
            // repeatTime names both the variable read and the variable written, so iteration i
            // reads and writes variable i; the asserts show the count starts at 1.
            wire(loop, "repeatTime", read, "variableName");
            wire(read, "return", notExists, "value");
            wire(notExists, "return", branch, "isTrue");
            wire(loop, "repeatTime", tail, "variableName");
            then(mark, "exit", loop);
            then(loop, "action", branch);
            // The else path is taken only when variable i already exists, which is iteration 3,
            // and it runs the control node before the branch's exit reaches tail.
            then(branch, "elseAction", node(controlNodeId));
            then(branch, "exit", tail);
            // Runs once the loop exits; the break test checks that this still happens after a
            // break.
            then(loop, "exit", node(212004, ("variableName", "after"), ("value", true)));
            return mark;
        }

        [Fact]
        public async Task forLoopCountsAndBreaksAtThree()
        {
            // Trace: iterations 1 and 2 write "ran", iteration 3 breaks before its tail so "3"
            // keeps "mark", and iterations 4 and 5 never run.
            await run(loopMeetingMarkAtThree(212006));
            Assert.Equal(new object[] { "ran", "ran", "mark", null, null }, new[] { "1", "2", "3", "4", "5" }.Select(variable));
            Assert.Equal(true, variable("after"));
        }

        /// <summary>An editor-made action: sets the given player's Gem to its count and gives back the Gem it reads then.
        /// The effect calls it for the current player and sets Life to the action's result.</summary>
        [Fact]
        public async Task effectCallingEditorMadeActionGetsItsResultAndChange()
        {
            // The connects below use ports declared by setPorts: count and player as the entry's
            // outputs, result as the return's input.
            var action = new GeneratedActionDefine() { cardPoolId = 1, defineId = 1, type = NodeDefineType.Action, name = "gain" };
            var entry = new GeneratedActionEntryNode() { id = 1, graph = action.actionGraph };
            var ret = new GeneratedActionReturnNode() { id = 2, graph = action.actionGraph };
            action.actionGraph.addNode(entry);
            action.actionGraph.addNode(ret);
            action.setPorts(new[] { new PortDefine(typeof(int), "count"), new PortDefine(typeof(Player), "player") }, new[] { new PortDefine(typeof(object), "result") });
            var set = action.actionGraph.createActionNode(defines[201002]);
            // get has no control link; Life ending at 4 shows it is read after set has run.
            var get = action.actionGraph.createActionNode(defines[101002]);
            set.setInputDefaultValue("propName", "Gem");
            get.setInputDefaultValue("propName", "Gem");
            action.actionGraph.connect(entry.getOutputPort<ControlOutput>("exit"), set.getInputPort<ControlInput>("enter"));
            action.actionGraph.connect(set.getOutputPort<ControlOutput>("exit"), ret.getInputPort<ControlInput>("enter"));
            action.actionGraph.connect(entry.getOutputPort<ValueOutput>("count"), set.getInputPort<ValueInput>("value"));
            action.actionGraph.connect(entry.getOutputPort<ValueOutput>("player"), set.getInputPort<ValueInput>("player"));
            action.actionGraph.connect(entry.getOutputPort<ValueOutput>("player"), get.getInputPort<ValueInput>("player"));
            action.actionGraph.connect(get.getOutputPort<ValueOutput>("return"), ret.getInputPort<ValueInput>("result"));

            game.currentPlayer = second;
            var call = graph.createActionNode(action);
            call.setInputDefaultValue("count", 4);
            wire(node(101005), "return", call, "player");
            var life = node(201002, ("propName", "Life"));
            wire(node(101005), "return", life, "player");
            // Trace: count 4 sets second's Gem to 4, get reads that 4 back as result, and the Life
            // setter stores it; first's Gem stays null.
            wire(call, "result", life, "value");
            then(call, "exit", life);
            await run(call);

            Assert.Equal(4, second.getProp("Gem"));
            Assert.Equal(4, second.getProp("Life"));
            Assert.Null(first.getProp("Gem"));
        }

        [Fact]
        public async Task continueSkipsTheRestOfOneIteration()
        {
            // Trace: iteration 3 skips its tail, so "3" keeps "mark", while iterations 4 and 5
            // still write "ran".
            await run(loopMeetingMarkAtThree(212007));
            Assert.Equal(new object[] { "ran", "ran", "mark", "ran", "ran" }, new[] { "1", "2", "3", "4", "5" }.Select(variable));
        }

        /// <summary>Body: sets temp variable i; condition: variable "3" exists.</summary>
        [Theory]
        [InlineData(212003, "condition")]
        [InlineData(212005, "condition")]
        public async Task doUntilStopsOnItsConditionOrItsLimit(int doUntilId, string conditionPort)
        {
            async Task<object[]> runUntil(int limit)
            {
                // Each call adds new nodes to the shared graph with its own limit; both do-until
                // defines take the condition on the same port name.
                var loop = node(doUntilId, ("maxRepeatTime", limit));
                var body = node(212004, ("value", "ran"));
                var read = node(112007, ("variableName", "3"));
                var notExists = node(112009);
                // read, notExists and invert give true once variable "3" exists and false before,
                // so the condition turns true after the body's third write.
                var invert = node(112010, ("value", false), ("elseValue", true));
                wire(loop, "repeatTime", body, "variableName");
                wire(read, "return", notExists, "value");
                wire(notExists, "return", invert, "isTrue");
                wire(invert, "return", loop, conditionPort);
                then(loop, "action", body);
                // A fresh Flow per call keeps each run's variables apart from the other run's.
                var result = new Flow();
                await game.runActions(result, loop.getInputPort<ControlInput>("enter"));
                return new[] { "1", "2", "3", "4" }.Select(result.getFlowVariable).ToArray();
            }
            // Limit 10: the condition stops the loop after three iterations. Limit 2: the limit
            // stops it first, so "3" is never written.
            Assert.Equal(new object[] { "ran", "ran", "ran", null }, await runUntil(10));
            Assert.Equal(new object[] { "ran", "ran", null, null }, await runUntil(2));
        }

        [Fact]
        public async Task randomIntIsSeededAndIncludesBothEnds()
        {
            async Task<int[]> roll(int seed)
            {
                // Sixty rolls with countX 1 and countY 3 whose distinct values are exactly 1, 2
                // and 3 show that both ends occur and nothing outside them does.
                var random = node(112008, ("countX", 1), ("countY", 3));
                // Same seed on a new engine each call, so the second sequence of 60 must equal the
                // first.
                var engine = new CardEngine(seed);
                var rolls = new int[60];
                for (int i = 0; i < rolls.Length; i++)
                    rolls[i] = await engine.getValue<int>(new Flow(), random.getOutputPort<ValueOutput>("return"));
                return rolls;
            }
            var rolls = await roll(3);
            Assert.Equal(new[] { 1, 2, 3 }, rolls.Distinct().OrderBy(x => x));
            Assert.Equal(rolls, await roll(3));
        }

        /// <summary>The caller's thread has the frame loop's context and blocks; the answer comes on another thread.</summary>
        [Fact]
        public void aSelectionAnsweredLaterNeedsNotTheCallersThread()
        {
            // The handler resumes after Task.Delay while run(select).Wait blocks this thread, so
            // the run can finish only if the answer's continuation does not need this thread;
            // Wait's 5-second limit turns a stall into a failure.
            UnityStandIn.Runtime.install();
            game.selectHandler = async (player, options) =>
            {
                await Task.Delay(10);
                // The last index of two cards is 1, which picks cards[1].
                return options.Length - 1;
            };
            var cards = new[] { new Card(new CardDefine()), new Card(new CardDefine()) };
            var select = node(201016, ("player", first), ("cards", cards));
            var record = node(212004, ("variableName", "chosen"));
            wire(select, "return", record, "value");
            then(select, "exit", record);
            Assert.True(run(select).Wait(5000));
            Assert.Same(cards[1], variable("chosen"));
        }

        [Fact]
        public async Task setPlayerPropChangesTheOpponentsGem()
        {
            // The opponent node is fed the current player, first, so Gem is set on second and
            // first's stays null.
            game.currentPlayer = first;
            var current = node(101005);
            var opponent = node(101003);
            var set = node(201002, ("propName", "Gem"), ("value", 3));
            wire(current, "return", opponent, "player");
            wire(opponent, "return", set, "player");
            await run(set);
            Assert.Equal(3, second.getProp("Gem"));
            Assert.Null(first.getProp("Gem"));
        }

        [Fact]
        public async Task makePlayersLoseMakesTheOthersWin()
        {
            game.currentPlayer = second;
            var current = node(101005);
            var lose = node(200002);
            graph.connect(current.getOutputPort<ValueOutput>("return"), lose.getInputPort<ValueInput>("losers"));
            await run(lose);
            // second is current and the only loser, so the winners prop holds just first.
            Assert.Equal(new[] { first }, (Player[])game.getProp(TouhouHeartstone.THHGame.WINNERS));
        }

        /// <summary>The move's result is read before and after the move: reading it never runs the move.</summary>
        [Fact]
        public async Task cardMovesToACreatedPileAndOnlyWhenTheMoveRuns()
        {
            var hand = new Pile("hand", 10);
            first.addPile(game, hand);
            var card = new Card(new CardDefine());
            hand.insert(card, 0);
            // The stash pile, capacity 1, is created for the current player first and becomes the
            // move's target pile.
            var create = node(200004, ("pileName", "stash"), ("capacity", 1));
            var move = node(200006);
            var before = node(212004, ("variableName", "before"));
            var after = node(212004, ("variableName", "after"));
            game.currentPlayer = first;
            wire(node(101005), "return", create, "player");
            wire(create, "return", move, "toPile");
            // before and after both store the move's return; control runs create, before, move,
            // after in that order.
            wire(move, "return", before, "value");
            wire(move, "return", after, "value");
            move.setInputDefaultValue("card", card);
            then(create, "exit", before);
            then(before, "exit", move);
            then(move, "exit", after);
            await run(create);
            Assert.Same(first.getPile("stash"), card.pile);
            Assert.Equal(0, hand.count);
            // Trace: before stores null because the move has not run yet, after stores true.
            Assert.Equal(new object[] { null, true }, new[] { variable("before"), variable("after") });
        }
    }
}
