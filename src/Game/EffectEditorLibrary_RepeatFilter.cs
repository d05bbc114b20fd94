/*
 * Graph-node actions that repeat an action chain or filter card and object arrays. Each binds a
 * per-item value to an output port of the calling node, then evaluates a condition graph in a
 * scope of the flow. The condition is read from the first value output of the condition's node. A
 * scope entered in the flow is always exited before the next item is processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using UnityEngine;

namespace Game {
    /// <summary>
    /// action方法定义
    /// </summary>
    public static partial class EffectEditorLibrary {
        /// <summary>
        /// 重复指定次数。如果condition的值为true，将停止
        /// </summary>
        public static async Task repeatFunc(ControlInput action, int maxRepeatTime, Flow flow, CardEngine game, ControlInput condition, ActionNode node) {
            // Nothing runs for a null action or a non-positive count. Otherwise the do-while
            // guarantees at least one run.
            if (action != null && maxRepeatTime > 0) {
                int i = 0;
                bool breakRepeat = false;
                var repeatTimePort = node.getOutputPort<ValueOutput>("repeatTime");
                var conditionOutput = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
                do {
                    i++;
                    breakRepeat = false;
                    flow.EnterScope();
                    // repeatTime is 1-based and set inside the scope, so the actions and the
                    // condition both see the current iteration.
                    flow.setValue(repeatTimePort, i);
                    await game.runActions(flow, action);
                    if (conditionOutput != null) {
                        // The condition is checked after the actions have run, so a true result
                        // stops further iterations but never skips the current one. With
                        // maxRepeatTime 3 and a condition that becomes true on the second pass,
                        // the actions run twice.
                        if (await game.getValue<bool>(flow, conditionOutput)) {
                            breakRepeat = true;
                        }
                    }
                    flow.ExitScope();
                } while (i < maxRepeatTime && !breakRepeat);
            }
        }

        /// <summary>
        /// 从卡组中挑选出满足条件的卡牌，如果有
        /// </summary>
        public static async Task<Card[]> filterEffectiveCard(this CardEngine game, Flow flow, Card card, ControlInput condition, ActionNode node) {
            // The cards are taken from the card owner's deck, not from a passed array. The scan is
            // in deck order, so the result keeps that order.
            var deck = THHPlayer.getDeck(card.owner);
            var cardList = new List<Card>();
            var conditionOutput = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            // As in filterCardsEffective, each deck card is bound to filteringCard before the
            // condition runs.
            var filteringCardOutput = node.getOutputPort<ValueOutput>("filteringCard");
            for (int i = 0; i < deck.count; i++) {
                // Without a condition every card counts as matching, so the whole deck is
                // returned.
                bool value = true;
                if (conditionOutput != null) {
                    flow.EnterScope();
                    flow.setValue(filteringCardOutput, deck[i]);
                    value = await game.getValue<bool>(flow, conditionOutput);
                    flow.ExitScope();
                }
                if (value) {
                    cardList.Add(deck[i]);
                }
            }
            return cardList.ToArray();
        }

        /// <summary>
        /// 过滤出满足条件的，可以筛选牌堆或者索引列表
        /// </summary>
        public static async Task<Card[]> filterCardsEffective(this CardEngine game, Flow flow, Card[] cards, ControlInput condition, ActionNode node) {
            // A null input gives an empty array rather than an exception. An empty input also
            // gives an empty array, through the loop.
            if (cards == null)
                return Array.Empty<Card>();
            var cardList = new List<Card>();
            var conditionOutput = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            var filteringCardOutput = node.getOutputPort<ValueOutput>("filteringCard");
            for (int i = 0; i < cards.Length; i++) {
                bool value = true;
                if (conditionOutput != null) {
                    flow.EnterScope();
                    flow.setValue(filteringCardOutput, cards[i]);
                    value = await game.getValue<bool>(flow, conditionOutput);
                    flow.ExitScope();
                }
                if (value) {
                    cardList.Add(cards[i]);
                }
            }
            return cardList.ToArray();
        }

        /// <summary>
        /// 过滤出满足条件的，可以筛选牌堆或者索引列表
        /// </summary>
        public static async Task<object[]> filterObjectsEffective(this CardEngine game, Flow flow, object[] array, ControlInput condition, ActionNode node) {
            if (array == null)
                return Array.Empty<object>();

            var conditionedElements = new List<object>();
            var notConditionedElements = new List<object>();

            var elementOutput = node.getOutputPort<ValueOutput>("element");
            var conditionOutput = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            foreach (var element in array) {
                // Unlike the card filters, the element is set before the scope is entered, so the
                // value is written in the outer scope of the flow.
                flow.setValue(elementOutput, element);

                bool value = true;
                if (conditionOutput != null) {
                    flow.EnterScope();
                    value = await game.getValue<bool>(flow, conditionOutput);
                    flow.ExitScope();
                }
                if (value) {
                    conditionedElements.Add(element);
                } else {
                    notConditionedElements.Add(element);
                }
            }
            // Only the elements that match are returned, in input order.
            return conditionedElements.ToArray();
        }
    }
}
