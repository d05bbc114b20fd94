/*
 * Runs single library nodes, or short chains of them, against real piles and cards in the
 * GraphWorld game and checks the resulting state. pile and card build minimal fixtures: piles
 * added to a player under a flag name, and cards that carry only a life prop. To read a node's
 * value output, a test wires it into node 212004 with a variableName, chains that node after the
 * producer, and reads the result with variable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;

namespace Game.Tests
{
    /// <summary>Nodes that change the game through its rules, run as graphs: players, piles, buffs, cards and damage.</summary>
    public class RuleNodeTests : GraphWorld
    {
        /// <summary>
        /// capacity defaults to 0; the hand test passes 1, so a second card has no room.
        /// </summary>
        Pile pile(Player player, PileFlag name, int capacity = 0)
        {
            var pile = new Pile(name.ToString(), capacity);
            player.addPile(game, pile);
            return pile;
        }

        /// <summary>
        /// A null pile gives a loose card, as used for the pick options; otherwise the card is
        /// inserted at -1.
        /// </summary>
        Card card(Pile pile, int life = 10)
        {
            var card = new Card(new CardDefine { propDict = { [THHCard.LIFE] = life } });
            pile?.insert(card, -1);
            return card;
        }

        [Fact]
        public async Task damageGoesThroughArmorToLifeAndFiresTheTriggersOfTheDamageEvent()
        {
            var field = pile(second, PileFlag.field);
            // The targets stand on second's field and the source on first's.
            Card armored = card(field), bare = card(field), source = card(pile(first, PileFlag.field));
            armored.setProp(CARD.ARMOR, 1);
            var heard = new List<(Card, Card, int)>();
            // The after-trigger records the card, source and value of each damage event.
            game.triggers.register(new EventTriggerTime(new DamageEventDefine(), EventTriggerTimeType.after), e =>
            {
                heard.Add((e.getVar<Card>(DamageEventDefine.CARD), e.getVar<Card>(DamageEventDefine.SOURCE), e.getVar<int>(DamageEventDefine.VALUE)));
                return Task.CompletedTask;
            });
            // damage 2 plus damage2 1 is 3 per target: the armored card loses its 1 armor and goes
            // from 10 to 8 life, the bare one to 7, and both events report 3.
            var damage = node(202041, ("damage", 2), ("damage2", 1), ("targets", new[] { armored, bare }), ("damageSource", source));
            await run(damage);
            Assert.Equal(new[] { 8, 7 }, new[] { armored, bare }.Select(c => c.getCurrentLife(game)));
            Assert.Equal(0, armored.getProp(CARD.ARMOR));
            Assert.Equal(new[] { (armored, source, 3), (bare, source, 3) }, heard);
        }

        /// <summary>The effect's own card is the source only when no source is wired.</summary>
        [Fact]
        public async Task theOldRandomTargetDamageNodeNamesTheWiredSource()
        {
            var field = pile(first, PileFlag.field);
            Card source = card(field), target = card(field);
            // flow.card is the effect's own card; the wired source must win over it.
            flow.card = card(field);
            var damage = node(202010, ("count", 1), ("damage", 1), ("targets", new[] { target }), ("damageSource", source));
            await run(damage);
            // After the run, the node's return output holds the damage events, and there is just
            // one here.
            var events = await game.getValue<EventArg[]>(flow, damage.getOutputPort<ValueOutput>("return"));
            Assert.Same(source, events.Single().getVar<Card>(DamageEventDefine.SOURCE));
        }

        [Fact]
        public async Task cardsMovedFromDeckToAFullHandReportOnlyTheCardThatMoved()
        {
            var deck = pile(first, PileFlag.deck);
            // The hand holds one card, so of the two cards moved only the first fits.
            var hand = pile(first, PileFlag.hand, 1);
            Card fits = card(deck), left = card(deck);
            var move = node(210003, ("player", first), ("cards", new[] { fits, left }));
            var record = node(212004, ("variableName", "moved"));
            // The wire carries move's return into record, and then makes record run after move.
            wire(move, "return", record, "value");
            then(move, "exit", record);
            await run(move);
            // Casting a Pile to Card[] gives its cards in order.
            Assert.Equal(new[] { fits }, (Card[])hand);
            Assert.Equal(new[] { left }, (Card[])deck);
            Assert.Equal(new[] { fits }, variable("moved"));
        }

        [Fact]
        public async Task aBuffChangesAPropUntilItIsRemoved()
        {
            // The buff adds 2 to the define's base attack of 1, giving 3 while it is applied.
            var buffDefine = new GeneratedBuffDefine { propModifierList = { new AttackModifier { value = 2 } } };
            var target = card(pile(first, PileFlag.field));
            target.define.propDict[THHCard.ATTACK] = 1;
            var add = node(206001, ("cards", new[] { target }), ("buffDefine", buffDefine));
            // This node is not in the control chain; it is reached only through the wire when
            // record runs after add.
            var attack = node(102006, ("card", target));
            var record = node(212004, ("variableName", "attack"));
            wire(attack, "return", record, "value");
            then(add, "exit", record);
            await run(add);
            Assert.Equal(3, variable("attack"));

            // Removing the only buff brings attack back to 1.
            await run(node(206002, ("card", target), ("buff", target.getBuffs().Single())));
            Assert.Equal(1, target.getAttack(game));
            Assert.Empty(target.getBuffs());
        }

        [Fact]
        public async Task aPickGoesToTheNamedPlayerAndGivesTheCardTheyChose()
        {
            var cards = new[] { card(null), card(null), card(null) };
            var asked = new List<(Player, object)>();
            // second picks the last option and anyone else picks the first; each call records who
            // was asked and which option they got.
            game.selectHandler = (player, options) =>
            {
                int choice = player == second ? options.Length - 1 : 0;
                asked.Add((player, options[choice]));
                return Task.FromResult(choice);
            };
            // count 2 still leads to a single question, as asked.Single checks.
            var select = node(201016, ("player", second), ("cards", cards), ("count", 2));
            var record = node(212004, ("variableName", "chosen"));
            wire(select, "return", record, "value");
            then(select, "exit", record);
            await run(select);
            Assert.Same(second, asked.Single().Item1);
            // The recorded variable is the very option second was given.
            Assert.Same(asked.Single().Item2, variable("chosen"));
        }

        [Fact]
        public async Task fatigueGrowsEachTimeAndHurtsTheMasterByItsCount()
        {
            // The master starts at 30 life and the player at 3 gems.
            var master = card(pile(first, PileFlag.master), 30);
            first.setProp(game, PLAYER.GEM, 3);
            var tired = node(201015, ("player", first));
            var again = node(201015, ("player", first));
            // count -2 takes the gems from 3 to 1.
            var gem = node(201008, ("player", first), ("count", -2));
            then(tired, "exit", again);
            then(again, "exit", gem);
            await run(tired);
            // The two fatigue nodes raise fatigue to 1 and then 2, dealing 1 + 2 = 3 damage, so
            // the master goes from 30 to 27.
            Assert.Equal(2, THHPlayer.getFatigue(first));
            Assert.Equal(27, master.getCurrentLife(game));
            Assert.Equal(1, THHPlayer.getGem(first));
        }
    }
}
