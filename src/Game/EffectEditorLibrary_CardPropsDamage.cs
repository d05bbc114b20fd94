/*
 * Exposes card queries, discards, armor changes and damage as static methods that an effect graph
 * calls as nodes; each method's attributes give it a numeric key, a category and display labels,
 * and ActionNodeParam names its inputs and result. Each method first checks its card, buff, player
 * or target array for null and then returns a neutral value (0, false, an empty array, a null
 * event or a null task) instead of calling into the engine. The damage nodes share one pattern:
 * add the base amount to the extra "+" input, optionally pass the sum through the owner's
 * spell-damage calculation, then hand it to an array damage routine. The armor nodes instead await
 * the engine and publish the resulting event through setOutParam.
 */
using Game;
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using TouhouHeartstone;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// The null-conditional call makes a missing card yield a null value instead of throwing.
        /// </summary>
        [ObsoletedKeyMethod(102004, "卡牌", "获取属性", "GetProperty")]
        [Obsolete]
        [return: ActionNodeParam("值")]
        public static object getPropObsolete(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("属性名称")] string propName) => card?.getProp(game, propName);

        [ObsoletedKeyMethod(202007, "卡牌", "设置属性", "SetProperty")]
        [Obsolete]
        [return: ActionNodeParam("属性更改事件")]
        [return: NodeParamEventType(typeof(SetCardPropEventDefine))]
        public static Task<EventArg> setPropObsolete(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("属性名称")] string propName, [ActionNodeParam("值")] object value)
        {
            // Without a card there is no property change, so a completed task holding a null event
            // is returned rather than a null task, and callers can still await it.
            if (card != null)
            {
                return card.setProp(game, propName, value);
            }
            return Task.FromResult<EventArg>(null);
        }

        [ObsoletedKeyMethod(102005, "卡牌", "获取花费")]
        [return: ActionNodeParam("值")]
        public static int getCost(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            // A missing card reads as 0, so later graph arithmetic on the cost keeps working; the
            // attack and life getters below follow the same rule.
            if (card == null) return 0;
            return card.getCost(game);
        }

        [ObsoletedKeyMethod(102006, "卡牌", "获取攻击力")]
        [return: ActionNodeParam("值")]
        public static int getAttack(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            if (card == null) return 0;
            return card.getAttack(game);
        }

        [ObsoletedKeyMethod(102007, "卡牌", "获取最大生命值")]
        [return: ActionNodeParam("值")]
        public static int getMaxLife(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            // This "max life" node reads getLife, while the "current life" node below reads
            // getCurrentLife; keep the two calls distinct when editing either node.
            if (card == null) return 0;
            return card.getLife(game);
        }

        [ObsoletedKeyMethod(102008, "卡牌", "获取当前生命值")]
        [return: ActionNodeParam("值")]
        public static int getLife(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            if (card == null) return 0;
            return card.getCurrentLife(game);
        }

        [THHActionMethod(102033, "卡牌", "卡牌拥有标签")]
        [return: ActionNodeParam("值")]
        public static bool cardHasTag(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("标签")] CardTagName tag)
        {
            // Both inputs are required: a missing card or a missing tag answers false without
            // reaching hasTag.
            if (card == null || tag == null) return false;
            return card.hasTag(game, tag);
        }

        [THHActionMethod(102034, "卡牌", "获取卡牌标签列表")]
        [return: ActionNodeParam("标签列表")]
        public static string[] getCardTagList(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            // An empty array is returned rather than null, so nodes that iterate the tag list need
            // no null check.
            if (card == null) return Array.Empty<string>();
            return card.getTags(game);
        }

        [Obsolete]
        [EventNode(typeof(DiscardEventDefine))]
        [ObsoletedKeyMethod(202002, "卡牌", "丢弃卡牌")]
        [return: ActionNodeParam("抽牌事件")]
        public static Task<EventArg[]> discardObsoleteMass(CardEngine game, [ActionNodeParam("手牌")] Card[] hands)
        {
            // Null hands give a null task; otherwise the array goes to the per-card discard
            // routine, which returns an array of events.
            if (hands == null) return null;
            return hands.discardObsoleteMass(game);
        }

        [EventNode(typeof(MassDiscardEventDefine))]
        [THHActionMethod(202038, "卡牌", "丢弃卡牌")]
        [return: ActionNodeParam("群体弃牌事件")]
        [return: NodeParamEventType(typeof(MassDiscardEventDefine))]
        public static Task<EventArg> discard(CardEngine game, [ActionNodeParam("手牌")] Card[] hands)
        {
            // Unlike the node above, the whole array is discarded as one mass discard, and a
            // single event is returned.
            if (hands == null) return null;
            return hands.discard(game);
        }

        //增加护甲
        [Obsolete]
        [EventNode(typeof(SetArmorEventDefine))]
        [ObsoletedKeyMethod(202019, "卡牌", "增加固定数量护甲")]
        public async static Task addArmorToTarget(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("数量")] int count, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("护甲改变事件", false, false, true), NodeParamEventType(typeof(SetArmorEventDefine))] EventArg outEvent) {
            // The out parameter is still set to null before returning, so downstream nodes that
            // read outEvent get a defined value.
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            // Armor goes to the player's master card, not the player object. Assigning to the
            // outEvent parameter does not reach the caller by itself; only the setOutParam call
            // makes the event visible to the flow.
            outEvent = await player.getMaster().gainArmor(game, count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        //增加护甲
        [EventNode(typeof(SetArmorEventDefine))]
        [ObsoletedKeyMethod(202018, "卡牌", "增加护甲")]
        public async static Task addAmountOfArmorToTarget(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int count, [ActionNodeParam("护甲改变事件", false, false, true), NodeParamEventType(typeof(SetArmorEventDefine))] EventArg outEvent) {
            // Same behaviour as addArmorToTarget; only the parameter order differs, with player
            // before count.
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            outEvent = await player.getMaster().gainArmor(game, count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        //失去护甲
        [EventNode(typeof(SetArmorEventDefine))]
        [ObsoletedKeyMethod(202020, "卡牌", "失去护甲")]
        public async static Task loseArmor(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int count, [ActionNodeParam("护甲改变事件", false, false, true), NodeParamEventType(typeof(SetArmorEventDefine))] EventArg outEvent) {
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            // Mirrors the gain path, but calls loseArmor on the same master card and publishes its
            // event the same way.
            outEvent = await player.getMaster().loseArmor(game, count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [ObsoletedKeyMethod(102009, "卡牌", "获取唯一属性名")]
        [return: ActionNodeParam("属性名称")]
        public static string getUniquePropName(IBuff buff, [ActionNodeParam("属性名称")] string propName)
        {
            if (buff != null)
            {
                // Prefixing the buff's instance ID makes the name unique per buff instance. For
                // example, instance 7 with "count" gives "7count". With no buff, the name comes
                // back unchanged.
                propName = buff.instanceID.ToString() + propName;
            }
            return propName;
        }

        [ObsoletedKeyMethod(102010, "卡牌", "获取卡牌拥有者", "GetOwner")]
        [return: ActionNodeParam("玩家")]
        public static Player getOwner([ActionNodeParam("卡牌")] Card card) => card?.owner;

        [ObsoletedKeyMethod(102011, "卡牌", "获取卡牌法术伤害")]
        [return: ActionNodeParam("值")]
        public static int getCardSpellDamage(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            if (card == null) return 0;
            // Reports the card's own spell-damage value, not an adjusted damage amount.
            return card.getSpellDamage(game);
        }

        [ObsoletedKeyMethod(-14, "卡牌", "是否为法术牌", "IsSpell")]
        [Obsolete]
        [return: ActionNodeParam("值")]
        public static bool isSpell([ActionNodeParam("卡牌")] Card card)
        {
            if (card == null) return false;
            // Exact, case-sensitive string comparison against the definition's type, so only
            // "Spell" matches.
            return card.define.type == "Spell";
        }

        [Obsolete]
        [ObsoletedKeyMethod(202001, "卡牌", "造成伤害", "Damage")]
        public static Task damage([ActionNodeParam("卡牌")] this Card card, CardEngine game, [ActionNodeParam("伤害源")] Card source, [ActionNodeParam("伤害")] int value)
        {
            // Because card is the extension receiver, this can also be called as card.damage(game,
            // source, value).
            if (card == null) return null;
            // The single target is wrapped in a one-element array to reuse the array damage
            // routine; the resulting Task<EventArg[]> is exposed as a plain Task.
            return new[] { card }.damageObsolete(game, source, value);
        }

        //造成伤害或法伤
        [THHActionMethod(202008, "卡牌", "造成伤害或法伤（过时）", "造成伤害或法伤")]
        [Obsolete]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealDamageOrSpellDamageObsolete(CardEngine game, Card card, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype, [ActionNodeParam("+")] int damage2)
        {
            if (targets == null) return null;
            // An explicit damage source wins; otherwise the card running the effect counts as the
            // source, both for spell damage and for the damage call.
            var source = damageSource ?? card;
            // The "+" input is added before any spell adjustment. For example, damage 3 and
            // damage2 2 give 5.
            var dmg = damage + damage2;
            // For spell damage, the summed amount goes through the source owner's getSpellDamage,
            // which returns the amount actually dealt. With the example above, 5 goes in and the
            // owner's adjusted value replaces it.
            if (damagetype) dmg = source.owner.getSpellDamage(game, dmg, source);
            return targets.damageObsolete(game, source, dmg);
        }

        //造成伤害或法伤并分配给目标
        [THHActionMethod(202009, "卡牌", "造成伤害或法伤并分配给目标（过时）", "造成伤害或法伤并分配给目标")]
        [Obsolete]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealDamageOrSpellDamageSplitToTargetsObsolete(CardEngine game, Card card, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype, [ActionNodeParam("+")] int damage2)
        {
            // Unlike the neighbouring nodes, missing targets yield a completed task with an empty
            // event array instead of null.
            if (targets == null) return Task.FromResult(Array.Empty<EventArg>());
            var source = damageSource ?? card;
            var dmg = damage + damage2;
            if (damagetype) dmg = source.owner.getSpellDamage(game, dmg, source);
            // The total is handed to a routine that distributes it randomly across the targets,
            // instead of dealing it to each target.
            return targets.damageByRandomObsolete(game, source, dmg);
        }

        //对固定数量的随机目标造成伤害或法伤
        [THHActionMethod(202010, "卡牌", "对固定数量的随机目标造成伤害或法伤（过时）", "对固定数量的随机目标造成伤害或法伤")]
        [Obsolete]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealDamageOrSpellDamageToSpecificNumberOfTargetsObsolete(CardEngine game, Card card, [ActionNodeParam("数量")] int count, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype, [ActionNodeParam("+")] int count2, [ActionNodeParam("+")] int damage2)
        {
            if (targets == null) return null;
            var source = damageSource ?? card;
            var dmg = damage + damage2;
            if (damagetype) dmg = source.owner.getSpellDamage(game, dmg, source);
            // The counts are summed like the damage. For example, count 2 and count2 1 ask for 3
            // random targets, each taking the full dmg.
            return targets.damageByRandomCountObsolete(game, source, dmg, count + count2);
        }

        #region 群体结算

        //造成伤害或法伤
        [Obsolete]
        [EventNode(typeof(DamageEventDefine))]
        [ObsoletedKeyMethod(202034, "卡牌", "造成伤害或法伤")]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealDamageOrSpellDamageObsoleteMass(CardEngine game, Card card, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype, [ActionNodeParam("+")] int damage2)
        {
            if (targets == null) return null;
            var dmg = damage + damage2;
            // Unlike the older nodes, there is no fallback to the effect's card. Without a damage
            // source, the spell step is skipped and the raw sum is dealt with a null source.
            if (damagetype && damageSource != null) dmg = damageSource.owner.getSpellDamage(game, dmg, damageSource);
            return targets.damageObsolete(game, damageSource, dmg);
        }

        //群体造成伤害或法伤
        [EventNode(typeof(MassDamageEventDefine))]
        [THHActionMethod(202041, "卡牌", "造成伤害或法伤")]
        [return: ActionNodeParam("群体伤害事件")]
        [return: NodeParamEventType(typeof(MassDamageEventDefine))]
        public static Task<EventArg> dealDamageOrSpellDamage(CardEngine game, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("+")] int damage2, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype)
        {
            if (targets == null) return null;
            var dmg = damage + damage2;
            if (damagetype && damageSource != null) dmg = damageSource.owner.getSpellDamage(game, dmg, damageSource);
            // Resolves all targets as one mass damage and returns a single mass-damage event
            // rather than one event per target.
            return targets.damage(game, damageSource, dmg);
        }

        //群体造成伤害或法伤并分配给目标
        [Obsolete]
        [EventNode(typeof(DamageEventDefine))]
        [ObsoletedKeyMethod(202035, "卡牌", "造成伤害或法伤并分配给目标")]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealDamageOrSpellDamageSplitToTargetsObsoleteMass(CardEngine game, Card card, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype, [ActionNodeParam("+")] int damage2)
        {
            if (targets == null) return Task.FromResult(Array.Empty<EventArg>());
            var dmg = damage + damage2;
            if (damagetype && damageSource != null) dmg = damageSource.owner.getSpellDamage(game, dmg, damageSource);
            return targets.damageByRandomObsolete(game, damageSource, dmg);
        }

        //群体造成伤害或法伤并分配给目标
        [EventNode(typeof(SplitDamageEventDefine))]
        [THHActionMethod(202042, "卡牌", "造成伤害或法伤并分配给目标")]
        [return: ActionNodeParam("分配伤害事件")]
        [return: NodeParamEventType(typeof(SplitDamageEventDefine))]
        public static Task<EventArg> dealDamageOrSpellDamageSplitToTargets(CardEngine game, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("+")] int damage2, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype)
        {
            // Missing targets give a completed task with a null event, so awaiting callers see
            // null instead of a null task.
            if (targets == null) return Task.FromResult<EventArg>(null);
            var dmg = damage + damage2;
            if (damagetype && damageSource != null) dmg = damageSource.owner.getSpellDamage(game, dmg, damageSource);
            // The whole amount is split randomly among the targets and reported as one
            // split-damage event.
            return targets.damageByRandom(game, damageSource, dmg);
        }

        //群体对固定数量的随机目标造成伤害或法伤
        [Obsolete]
        [EventNode(typeof(DamageEventDefine))]
        [ObsoletedKeyMethod(202036, "卡牌", "对固定数量的随机目标造成伤害或法伤")]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealDamageOrSpellDamageToSpecificNumberOfTargetsObsoleteMass(CardEngine game, Card card, [ActionNodeParam("数量")] int count, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype, [ActionNodeParam("+")] int count2, [ActionNodeParam("+")] int damage2)
        {
            if (targets == null) return null;
            var dmg = damage + damage2;
            if (damagetype && damageSource != null) dmg = damageSource.owner.getSpellDamage(game, dmg, damageSource);
            // The obsolete per-target routine picks count + count2 random targets and returns an
            // array of damage events.
            return targets.damageByRandomCountObsolete(game, damageSource, dmg, count + count2);
        }

        //群体对固定数量的随机目标造成伤害或法伤
        [EventNode(typeof(MassDamageEventDefine))]
        [THHActionMethod(202043, "卡牌", "对固定数量的随机目标造成伤害或法伤")]
        [return: ActionNodeParam("群体伤害事件")]
        [return: NodeParamEventType(typeof(MassDamageEventDefine))]
        public static Task<EventArg> dealDamageOrSpellDamageToSpecificNumberOfTargets(CardEngine game, [ActionNodeParam("数量")] int count, [ActionNodeParam("+")] int count2, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("+")] int damage2, [ActionNodeParam("目标卡牌")] Card[] targets, [ActionNodeParam("伤害源")] Card damageSource, [ActionNodeParam("是否为法术伤害")] bool damagetype)
        {
            if (targets == null) return null;
            var dmg = damage + damage2;
            if (damagetype && damageSource != null) dmg = damageSource.owner.getSpellDamage(game, dmg, damageSource);
            // Same summing as above, but the random targets are resolved as one mass damage with a
            // single event.
            return targets.damageByRandomCount(game, damageSource, dmg, count + count2);
        }

        #endregion

        //对目标造成固定法术伤害
        [Obsolete]
        [ObsoletedKeyMethod(-4, "卡牌", "对目标造成固定法术伤害")]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealSpecificSpellDamageToTargets(CardEngine game, Card card, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets)
        {
            if (targets == null) return null;
            // Spell damage is applied unconditionally here, with the effect's card as the source.
            // getSpellDamage receives only the amount, without the source card that the "or spell
            // damage" nodes pass.
            return targets.damageObsolete(game, card, card.owner.getSpellDamage(game, damage));
        }

        //造成法术伤害
        [Obsolete]
        [ObsoletedKeyMethod(202011, "卡牌", "造成法术伤害")]
        [return: ActionNodeParam("伤害事件")]
        [return: NodeParamEventType(typeof(DamageEventDefine))]
        public static Task<EventArg[]> dealSpellDamageToTargets(CardEngine game, Card card, [ActionNodeParam("伤害")] int damage, [ActionNodeParam("目标卡牌")] Card[] targets)
        {
            if (targets == null) return null;
            // Same calculation as the node above, registered under a different key so both entries
            // resolve to identical behaviour.
            return targets.damageObsolete(game, card, card.owner.getSpellDamage(game, damage));
        }
    }
}
