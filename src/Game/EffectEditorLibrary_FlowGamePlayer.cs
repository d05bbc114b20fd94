/*
 * Effect-editor action nodes for control flow (branches, counted loops, do-until loops, break and
 * continue), temporary flow variables, game-ending, pile handling, card moves, selection prompts
 * and player lookups. Loop nodes run their body in a fresh FlowScope marked as looping; breakLoop
 * and continueLoop walk up from the current scope to that marker, change its state and terminate
 * it, and the loop reads the state back before exiting the scope. Event-producing nodes write the
 * resulting EventArg to the node's "outEvent" output port through setOutParam, because assigning
 * the parameter alone does not reach the graph. Most player and card nodes turn a null input into
 * null, false, 0 or an empty array instead of calling into the player.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared.References;
using TouhouCardEngine.Shared.Transports.Methods;
using System;
using System.Threading.Tasks;
using System.Linq;
using TouhouHeartstone;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Stores the loop marker as a scope variable, so it lives only as long as that scope and
        /// is gone after ExitScope.
        /// </summary>
        private static void setScopeLoopState(FlowScope scope, int state)
        {
            scope.setScopeVariable(SCOPE_VARIABLE_LOOP_STATE, state);
        }
        /// <summary>
        /// Returns 0 (the int default) when the scope has no loop state or holds a non-int value,
        /// which is how ordinary non-loop scopes read.
        /// </summary>
        private static int getScopeLoopState(FlowScope scope)
        {
            if (scope.tryGetScopeVariable(SCOPE_VARIABLE_LOOP_STATE, out var stateObj) && stateObj is int state)
            {
                return state;
            }
            return default;
        }
        private static void setScopeLooping(FlowScope scope)
        {
            setScopeLoopState(scope, SCOPE_LOOP_STATE_LOOPING);
        }
        private static bool isScopeLooping(FlowScope scope)
        {
            return getScopeLoopState(scope) == SCOPE_LOOP_STATE_LOOPING;
        }
        /// <summary>
        /// Writes a value to the node's output port with the given name; the name must match a
        /// declared output port, such as "outEvent" or "repeatTime".
        /// </summary>
        private static void setOutParam(Flow flow, ActionNode node, string name, object value)
        {
            flow.setValue(node.getOutputPort<ValueOutput>(name), value);
        }
        [ObsoletedKeyMethod(212004, "其他", "设置临时变量")]
        public static void setTempVariable(Flow flow, [ActionNodeParam("变量名")] string variableName, [ActionNodeParam("值")] object value)
        {
            // A null name is ignored, so no flow variable is written.
            if(variableName == null)
            {
                return;
            }
            flow.setFlowVariable(variableName, value);
        }
        [ObsoletedKeyMethod(112007, "其他", "获取临时变量")]
        public static object getTempVariable(Flow flow, [ActionNodeParam("变量名")] string variableName)
        {
            // A null name yields null, the same result as a name that was never set.
            if (variableName == null)
            {
                return null;
            }
            return flow.getFlowVariable(variableName);
        }
        [ObsoletedKeyMethod(212001, "其他", "分支动作")]
        public static async Task branchAction(CardEngine game, Flow flow,
            [ActionNodeParam("真值")] bool isTrue,
            [ActionNodeParam("动作", false, false, true)] ControlInput thenAction,
            [ActionNodeParam("否则动作", false, false, true)] ControlInput elseAction)
        {
            // A null chosen branch returns without entering a scope, so an unconnected else-port
            // makes a false condition do nothing.
            var action = isTrue ? thenAction : elseAction;
            if (action == null)
            {
                return;
            }
            // The chosen actions run inside their own scope, which is exited once they finish.
            flow.EnterScope();
            await game.runActions(flow, action);
            flow.ExitScope();
        }
        [ObsoletedKeyMethod(212002, "其他", "重复动作")]
        public static async Task forAction(CardEngine game, Flow flow, ActionNode node,
            [ActionNodeParam("数量")] int count,
            [ActionNodeParam("动作", false, false, true)] ControlInput action,
            [ActionNodeParam("重复次数", false, false, true)] int repeatTime)
        {
            // Without a body the loop is skipped entirely, and the repeatTime port is never
            // written.
            if(action == null)
            {
                return;
            }
            var repeatTimePort = node.getOutputPort<ValueOutput>("repeatTime");
            // The counter is 1-based and inclusive: count 3 runs i = 1, 2, 3, and a count of 0 or
            // less runs nothing.
            for (int i = 1; i <= count; ++i)
            {
                // Each pass gets a new scope marked as looping, so breakLoop or continueLoop
                // inside the body can find this scope and stop only the current pass.
                var scope = flow.EnterScope();
                setScopeLooping(scope);
                // Publishes the 1-based pass number on the repeatTime output so body actions can
                // read it.
                flow.setValue(repeatTimePort, i);
                await game.runActions(flow, action);
                // The state must be read before ExitScope, because the scope and its variables are
                // discarded once exited.
                var state = getScopeLoopState(scope);
                flow.ExitScope();
                // Only a broken state ends the loop; a continued state just falls through to the
                // next pass.
                if (state == SCOPE_LOOP_STATE_BROKEN)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Older variant taking the condition as a ControlInput; its behaviour matches the
        /// NodeValueRef overload below.
        /// </summary>
        [THHActionMethod(212003, "其他", "重复动作直到（过时）", "重复动作直到")]
        [Obsolete]
        public static async Task doUntilAction(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("结束条件")] ControlInput condition, [ActionNodeParam("最多重复次数")] int maxRepeatTime,
            [ActionNodeParam("动作", false, false, true)] ControlInput action, [ActionNodeParam("重复次数", false, false, true)] int repeatTime)
        {
            if (action == null)
            {
                return;
            }
            // A cap of 0 or less returns at once, so the body never runs even though the loop is
            // otherwise do-while.
            if (maxRepeatTime <= 0)
            {
                return;
            }
            int times = 0;
            var repeatTimePort = node.getOutputPort<ValueOutput>("repeatTime");
            // Do-while shape: the body always runs at least once before the condition is checked.
            while (true)
            {
                times++;
                bool finished = false;
                // The pass number is published before the body's scope is entered, so it is
                // visible throughout the body.
                flow.setValue(repeatTimePort, times);

                var scope = flow.EnterScope();
                setScopeLooping(scope);
                await game.runActions(flow, action);
                // Read before ExitScope, since the loop marker disappears with the scope.
                var flowState = getScopeLoopState(scope);
                flow.ExitScope();

                // The end condition is evaluated in a separate scope of its own, after the body's
                // scope has already been exited.
                flow.EnterScope();
                // An unconnected condition counts as false, so the loop then runs until
                // maxRepeatTime or a break; with a cap of 3 it runs exactly 3 passes.
                bool isTrue = condition.srcPort != null;
                if (isTrue)
                {
                    isTrue = await condition.getAsValue<bool>(game, flow);
                }
                if (isTrue)
                {
                    finished = true;
                }
                flow.ExitScope();
                // Any of three exits ends the loop: a break from the body, reaching the cap, or a
                // true condition. The condition is still evaluated on a pass that ended with a
                // break.
                if (flowState == SCOPE_LOOP_STATE_BROKEN || times >= maxRepeatTime || finished)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Current do-until node, identical in flow to the obsolete overload but reading the
        /// condition through a NodeValueRef.
        /// </summary>
        [THHActionMethod(212005, "其他", "重复动作直到")]
        public static async Task doUntilAction(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("结束条件")] NodeValueRef<bool> condition, [ActionNodeParam("最多重复次数")] int maxRepeatTime,
            [ActionNodeParam("动作", false, false, true)] ControlInput action, [ActionNodeParam("重复次数", false, false, true)] int repeatTime)
        {
            if (action == null)
            {
                return;
            }
            if (maxRepeatTime <= 0)
            {
                return;
            }
            int times = 0;
            var repeatTimePort = node.getOutputPort<ValueOutput>("repeatTime");
            while (true)
            {
                times++;
                bool finished = false;
                flow.setValue(repeatTimePort, times);

                var scope = flow.EnterScope();
                setScopeLooping(scope);
                await game.runActions(flow, action);
                var flowState = getScopeLoopState(scope);
                flow.ExitScope();

                flow.EnterScope();
                // A missing output port is treated as false, the same as an unconnected condition
                // in the obsolete variant.
                bool isTrue = condition.outputPort != null;
                if (isTrue)
                {
                    isTrue = await condition.getValue(flow);
                }
                if (isTrue)
                {
                    finished = true;
                }
                flow.ExitScope();
                if (flowState == SCOPE_LOOP_STATE_BROKEN || times >= maxRepeatTime || finished)
                {
                    break;
                }
            }
        }
        [ObsoletedKeyMethod(112008, "其他", "X到Y之间的随机整数")]
        [return: ActionNodeParam("值")]
        public static int randomInt(CardEngine game, [ActionNodeParam("整数X")] int countX, [ActionNodeParam("整数Y")] int countY)
        {
            // Bounds are passed straight to the engine; whether Y is inclusive is up to
            // game.randomInt.
            return game.randomInt(countX, countY);
        }
        [THHActionMethod(112009, "其他", "是否不存在")]
        [return: ActionNodeParam("不存在")]
        public static bool isNotExists([ActionNodeParam("值")] object value)
        {
            // Only null counts as not existing; default values such as 0 or an empty array count
            // as existing.
            return value == null;
        }
        [THHActionMethod(212006, "其他", "停止重复动作")]
        public static void breakLoop(Flow flow)
        {
            // Walks outward from the innermost scope to the nearest one with a positive loop
            // state; scopes without a loop state read 0 and are passed over, so nested branches
            // inside a loop body are skipped.
            var scope = flow.currentScope;
            while (scope != null)
            {
                if (getScopeLoopState(scope) > 0)
                {
                    break;
                }
                scope = scope.parentScope;
            }
            // Nothing happens outside a loop, or when the nearest loop scope is no longer in the
            // looping state, so a second break in the same pass is ignored.
            if (scope == null || !isScopeLooping(scope))
            {
                return;
            }
            // Marking the scope broken is what makes forAction and doUntilAction leave their loop
            // after the body returns; terminate stops the rest of this pass.
            setScopeLoopState(scope, SCOPE_LOOP_STATE_BROKEN);
            scope.terminate();
        }
        [THHActionMethod(212007, "其他", "跳过重复动作")]
        public static void continueLoop(Flow flow)
        {
            // Same outward search as breakLoop, stopping at the nearest scope with a positive loop
            // state.
            FlowScope scope = flow.currentScope;
            while (scope != null)
            {
                if (getScopeLoopState(scope) > 0)
                {
                    break;
                }
                scope = scope.parentScope;
            }
            if (scope == null || !isScopeLooping(scope))
            {
                return;
            }
            // The continued state ends only the current pass; the loop nodes treat it like a
            // normal finish and go on to the next pass.
            setScopeLoopState(scope, SCOPE_STATE_CONTINUED);
            scope.terminate();
        }
        [THHActionMethod(112010, "其他", "根据条件选择值")]
        public static object chooseIf(
            CardEngine game,
            [ActionNodeParam("条件")] bool isTrue,
            [ActionNodeParam("成立值")] object value,
            [ActionNodeParam("否则值")] object elseValue)
        {
            // Both values are already evaluated by the time this runs; the condition only picks
            // which one is returned.
            if (!isTrue)
            {
                return elseValue;
            }
            return value;
        }
        [THHActionMethod(200001, "游戏", "使玩家获胜")]
        [EventNode(typeof(GameEndEventDefine))]
        public static async Task makePlayersWin(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player[] players, [ActionNodeParam("游戏结束事件", false, false, true), NodeParamEventType(typeof(GameEndEventDefine))] EventArg outEvent)
        {
            // A null player list ends the game with an empty winner array.
            outEvent = await THHGame.gameEnd(game, players ?? Array.Empty<Player>());
            setOutParam(flow, node, "outEvent", outEvent);
        }
        [THHActionMethod(200002, "游戏", "使玩家失败")]
        [EventNode(typeof(GameEndEventDefine))]
        public static async Task makePlayersLose(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player[] losers, [ActionNodeParam("游戏结束事件", false, false, true), NodeParamEventType(typeof(GameEndEventDefine))] EventArg outEvent)
        {
            // Winners are all sorted players minus the losers; with players A, B, C and losers
            // [B], A and C win. A null losers list makes every player a winner.
            var winners = losers == null ? game.getSortedPlayers() : game.getSortedPlayers().Except(losers).ToArray();
            outEvent = await THHGame.gameEnd(game, winners);
            setOutParam(flow, node, "outEvent", outEvent);
        }
        [THHActionMethod(200004, "游戏", "创建牌堆")]
        [return: ActionNodeParam("牌堆")]
        public static Pile createPile(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] string pileName, [ActionNodeParam("容量")] int capacity)
        {
            // A missing player or name returns null without creating anything.
            if (player == null || pileName == null)
            {
                return null;
            }
            var pile = player.getPile(pileName);
            // An existing pile with this name is returned as it is, and the requested capacity is
            // ignored.
            if (pile != null)
            {
                return pile;
            }
            pile = new Pile(pileName, capacity);
            player.addPile(game, pile);
            return pile;
        }
        [THHActionMethod(200005, "游戏", "删除牌堆")]
        [return: ActionNodeParam("成功删除")]
        public static bool removePile(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆")] Pile pile)
        {
            // Returns false for missing input; otherwise the result of removePlayerPile decides.
            if (player == null || pile == null)
            {
                return false;
            }
            return player.removePlayerPile(game, pile);
        }
        [THHActionMethod(200006, "游戏", "从牌堆将卡牌移动到目标牌堆")]
        [EventNode(typeof(MoveCardEventDefine))]
        [return: ActionNodeParam("成功移动")]
        public static async Task<bool> moveCardFromPileToPile(
            CardEngine game,
            Flow flow,
            ActionNode node,
            [ActionNodeParam("卡牌")] Card card,
            [ActionNodeParam("源牌堆")] Pile fromPile,
            [ActionNodeParam("目标牌堆")] Pile toPile,
            [ActionNodeParam("卡牌移动事件", false, false, true), NodeParamEventType(typeof(MoveCardEventDefine))] EventArg outEvent,
            [ActionNodeParam("位置")] int position = -1)
        {
            // A null card still writes null to the event port so the output is set on every path.
            if(card == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return false;
            }
            // The position argument, -1 when the editor leaves it unset, is passed unchanged to
            // the card's move.
            outEvent = await card.moveCardFromPileToPile(game, fromPile, toPile, position);
            setOutParam(flow, node, "outEvent", outEvent);
            // Success requires both an event and its success flag to be true, so a null event
            // reads as a failed move.
            return outEvent != null && outEvent.getVar<bool>("是否成功");
        }
        [ObsoletedKeyMethod(101002, "玩家", "获取玩家属性")]
        [return: ActionNodeParam("值")]
        public static object getPlayerProp([ActionNodeParam("玩家")] Player player, [ActionNodeParam("属性名称")] string propName)
        {
            // A null player yields null rather than a property value.
            return player?.getProp(propName);
        }
        [ObsoletedKeyMethod(201002, "玩家", "设置玩家属性")]
        public static void setPlayerProp(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("属性名称")] string propName, [ActionNodeParam("值")] object value)
        {
            // A null player makes this a no-op.
            player?.setProp(game, propName, value);
        }
        [ObsoletedKeyMethod(101003, "玩家", "获取玩家对手")]
        [return: ActionNodeParam("对手玩家")]
        public static Player getPlayerOpponent(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return null;
            }
            return game.getOpponent(player);
        }
        [ObsoletedKeyMethod(101004, "玩家", "获取玩家英雄", "GetMaster")]
        [return: ActionNodeParam("卡牌")]
        public static Card getMaster([ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return null;
            }
            return player.getMaster();
        }
        [ObsoletedKeyMethod(101005, "玩家", "获取当前回合的玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player getCurrentPlayer(CardEngine game)
        {
            return game.getCurrentPlayer();
        }
        [THHActionMethod(101022, "玩家", "获取某个回合的玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player getPlayerOfTurn(CardEngine game, [ActionNodeParam("回合数")] int turnCount)
        {
            // Turn numbers start at 1; zero or negative turns have no player.
            if(turnCount <= 0)
            {
                return null;
            }
            // The first sorted player owns odd turns and the opponent owns even ones: turn 1 or 3
            // gives that player, turn 4 gives getOpponent of it.
            var player = game.getSortedPlayers().FirstOrDefault();
            if (player == null)
            {
                return null;
            }
            if(turnCount % 2 != 1)
            {
                return game.getOpponent(player);
            }
            return player;
        }
        [ObsoletedKeyMethod(101006, "玩家", "获取玩家的手牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getHandCards([ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return Array.Empty<Card>();
            }
            return player.getHand();
        }
        [ObsoletedKeyMethod(101007, "玩家", "获取玩家的墓地卡牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getPlayerGraveCards([ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return Array.Empty<Card>();
            }
            return player.getGrave();
        }
        [ObsoletedKeyMethod(101008, "玩家", "获取玩家牌库中的卡牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getPlayerDeckCards([ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return Array.Empty<Card>();
            }
            return player.getDeck();
        }
        [ObsoletedKeyMethod(201003, "玩家", "抽目标卡牌")]
        [EventNode(typeof(DrawEventDefine), typeof(BurnEventDefine))]
        public static Task drawTargetCard(CardEngine game,
            [ActionNodeParam("卡牌")] Card targetCard,
            [ActionNodeParam("抽牌事件"), NodeParamEventType(typeof(DrawEventDefine))] out EventArg outEventDraw,
            [ActionNodeParam("爆牌事件"), NodeParamEventType(typeof(BurnEventDefine))] out EventArg outEventBurn)
        {
            if(targetCard == null)
            {
                outEventDraw = null;
                outEventBurn = null;
                return Task.CompletedTask;
            }
            // The draw is done by the target card's owner, and both draw and burn events come back
            // through the out parameters.
            return targetCard.owner.draw(game, targetCard, out outEventDraw, out outEventBurn);
        }
        [ObsoletedKeyMethod(201004, "玩家", "从一定数量的卡牌中选择一张")]
        [Obsolete]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> selectOneFromManyCardsRuleObsolete(CardEngine game, Card card, [ActionNodeParam("卡牌")] Card[] cards, [ActionNodeParam("数量")] int count)
        {
            // Obsolete form that asks the owner of the source card to choose; a null card list
            // returns null before any prompt.
            if (cards == null)
            {
                return null;
            }
            return await game.askSelect(card.owner, cards, count);
        }
        [ObsoletedKeyMethod(201005, "玩家", "从一定数量的卡牌定义中选择一张")]
        [Obsolete]
        [return: ActionNodeParam("卡牌定义")]
        public static async Task<CardDefine> selectOneFromManyDefinesRuleObsolete(CardEngine game, Card card, [ActionNodeParam("卡牌定义")] CardDefine[] defines, [ActionNodeParam("数量")] int count)
        {
            if (defines == null)
            {
                return null;
            }
            return await game.askSelect(card.owner, defines, count);
        }
        [THHActionMethod(201016, "玩家", "从一定数量的卡牌中选择一张")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> selectOneFromManyCards(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌")] Card[] cards, [ActionNodeParam("数量")] int count)
        {
            // A null card list returns null without raising a selection event.
            if (cards == null)
            {
                return null;
            }
            // The selection runs as a SelectCardEventDefine event so other effects can react; the
            // chosen card is read from the finished event.
            var outEvent = await SelectCardEventDefine.doEvent(game, player, cards, count, null, false);
            // A null event, meaning no selection result, returns null.
            if(outEvent == null)
            {
                return null;
            }
            return outEvent.getVar<Card>("所选卡牌");
        }
        [THHActionMethod(201017, "玩家", "从一定数量的卡牌定义中选择一张")]
        [return: ActionNodeParam("卡牌定义")]
        public static async Task<CardDefine> selectOneFromManyDefines(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌定义")] CardDefine[] defines, [ActionNodeParam("数量")] int count)
        {
            if (defines == null)
            {
                return null;
            }
            // Same flow as selectOneFromManyCards but with card definitions; the result is read
            // from the same variable name.
            var outEvent = await SelectCardDefineEventDefine.doEvent(game, player, defines, count, null, false);
            if (outEvent == null)
            {
                return null;
            }
            return outEvent.getVar<CardDefine>("所选卡牌");
        }
        [ObsoletedKeyMethod(101016, "玩家", "获取法术伤害", "GetSpellDamage")]
        [return: ActionNodeParam("伤害")]
        public static int getSpellDamage(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("基础伤害")] int baseDamage, [ActionNodeParam("法术牌")] Card spellCard)
        {
            // A null player gives 0 damage, not the base damage passed in.
            if(player == null)
            {
                return 0;
            }
            return player.getSpellDamage(game, baseDamage, spellCard);
        }
        [ObsoletedKeyMethod(101009, "玩家", "获取玩家延迟区")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getHead(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return Array.Empty<Card>();
            }
            return player.getHead();
        }
        [ObsoletedKeyMethod(101010, "玩家", "获取玩家技能")]
        [return: ActionNodeParam("卡牌")]
        public static Card getSkill(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return null;
            }
            return player.getSkill();
        }
        [ObsoletedKeyMethod(201006, "玩家", "复原技能")]
        [EventNode(typeof(SetCardPropEventDefine))]
        public static async Task resetSkill(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌属性更改事件", false, false, true), NodeParamEventType(typeof(SetCardPropEventDefine))] EventArg outEvent)
        {
            // A skill that is not marked used is left alone and produces no event, as does a
            // missing player.
            if (player == null || !player.getSkill().isUsed(game))
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            // Clears the skill's used flag; the property-change event becomes the node's output.
            outEvent = await player.getSkill().setUsed(game, false);
            setOutParam(flow, node, "outEvent", outEvent);
        }
        [ObsoletedKeyMethod(101011, "玩家", "获取玩家道具")]
        [return: ActionNodeParam("卡牌")]
        public static Card getItem(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (player == null)
            {
                return null;
            }
            return player.getItem();
        }
        [ObsoletedKeyMethod(101012, "玩家", "玩家是否装备道具")]
        [return: ActionNodeParam("值")]
        public static bool playerHasItem([ActionNodeParam("玩家")] Player player)
        {
            // A null player reports no item.
            return player?.getItem() != null;
        }
        [ObsoletedKeyMethod(201007, "玩家", "摧毁道具")]
        [EventNode(typeof(SetCardPropEventDefine))]
        public static async Task destroyItem(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌属性更改事件", false, false, true), NodeParamEventType(typeof(SetCardPropEventDefine))] EventArg outEvent)
        {
            // With no player or no item nothing is destroyed and the event port is set to null.
            if (player == null || player.getItem() == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            // Destroying the item is done by killing the item card, and the resulting event is
            // exposed on the port.
            outEvent = await player.getItem().kill(game);
            setOutParam(flow, node, "outEvent", outEvent);
        }
        [ObsoletedKeyMethod(101013, "玩家", "获取玩家暂存区")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getWarp(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            // A null player yields an empty array so callers can iterate without a null check.
            if (player == null)
            {
                return Array.Empty<Card>();
            }
            return player.getWarp();
        }
    }
}
