/*
 * Turns runtime card-engine objects (effects, rule logics, graph nodes and property modifiers)
 * into serializable counterparts, and wraps or unwraps the values of property dictionaries through
 * ObjectProxy. Each ToSerializable overload matches the runtime type of its argument and hands it
 * to the constructor of the matching serializable class, throwing ArgumentException for any type
 * it does not list. ProxyPropDict and UnproxyPropDict are meant as a pair: a dictionary built by
 * the first is turned back by the second, and a null dictionary passes through both as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using UnityEngine;

namespace Game
{
    public static class SerializeHelper
    {
        /// <summary>
        /// 将<see cref="GeneratedEffect"/>转换为可序列化的版本
        /// </summary>
        public static SerializableEffect ToSerializable(GeneratedEffect effect)
        {
            // Type patterns are tested top to bottom and the first match wins, so a subtype must
            // be listed before any base type it derives from.
            switch (effect)
            {
                case GeneratedActiveEffect e: return new SerializableActiveEffect(e);
                case GeneratedEventEffect e: return new SerializableEventEffect(e);
                case GeneratedAura e: return new SerializableAuraEffect(e);
                case GeneratedPassiveEffect e: return new SerializablePassiveEffect(e);
                // A null effect matches no pattern and reaches this branch, where calling GetType
                // on it throws NullReferenceException.
                default: throw new ArgumentException("无法序列化未知类型的效果" + effect.GetType().Name);
            }
        }

        /// <summary>
        /// 将<see cref="GeneratedRuleLogic"/>转换为可序列化的版本
        /// </summary>
        public static SerializableGeneratedRuleLogic ToSerializable(GeneratedRuleLogic logic)
        {
            switch (logic)
            {
                case GeneratedRuleGameLogic l: return new SerializableGeneratedRuleGameLogic(l);
                case GeneratedRuleEventLogic l: return new SerializableGeneratedRuleEventLogic(l);
                default: throw new ArgumentException("无法序列化未知类型的规则逻辑" + logic.GetType().Name);
            }
        }

        /// <summary>
        /// 将<see cref="Node"/>转换为可序列化的版本
        /// </summary>
        public static SerializableNode ToSerializable(Node node)
        {
            // As with the other overloads, a node whose type appears in no case, or a null node,
            // ends in the default branch and throws.
            switch (node)
            {
                case GeneratedActionEntryNode o: return new SerializableGeneratedEntryNode(o);
                case ActionNode o: return new SerializableActionNode(o);
                case GeneratedActionReturnNode o: return new SerializableGeneratedReturnNode(o);
                case GameRuleEntryNode o: return new SerializableGameRuleEntryNode(o);
                case ActiveEntryNode o: return new SerializableActiveEntryNode(o);
                case EventRuleEntryNode o: return new SerializableEventRuleEntryNode(o);
                case AuraEntryNode o: return new SerializableAuraEntryNode(o);
                case EventEntryNode o: return new SerializableEventEntryNode(o);
                case PassiveEntryNode o: return new SerializablePassiveEntryNode(o);
                default: throw new ArgumentException("无法序列化未知类型的节点" + node.GetType().Name);
            }
        }

        /// <summary>
        /// 将<see cref="PropModifier"/>转换为可序列化的版本
        /// </summary>
        public static SerializablePropModifier ToSerializable(PropModifier propModifier)
        {
            switch (propModifier)
            {
                case CustomPropertyModifier o: return new SerializableCustomPropertyModifier(o);
                case KeywordsModifier o: return new SerializableKeywordsModifier(o);
                case TagModifier o: return new SerializableTagModifier(o);
                case AttackModifier o: return new SerializableAttackModifier(o);
                case DamageReduceModifier o: return new SerializableDamageReduceModifier(o);
                case CostModifier o: return new SerializableCostModifier(o);
                case LifeModifier o: return new SerializableLifeModifier(o);
                case SpellDamageModifier o: return new SerializableSpellDamageModifier(o);
                default: throw new ArgumentException("无法序列化未知类型的节点" + propModifier.GetType().Name);
            }
        }

        /// <summary>
        /// 代理字典中的所有值，使得当字典中所有值都事实上发生了变化时，订阅了整体的效果也会被触发
        /// </summary>
        public static Dictionary<string, object> ProxyPropDict(Dictionary<string, object> propDict)
        {
            // Builds a new dictionary with the same keys and each value run through
            // ObjectProxy.TryProxy; the passed dictionary is left as it is.
            return propDict?.ToDictionary(p => p.Key, p => ObjectProxy.TryProxy(p.Value));
        }

        /// <summary>
        /// 将代理过的字典<see cref="ProxyPropDict"/>还原
        /// </summary>
        public static Dictionary<string, object> UnproxyPropDict(Dictionary<string, object> proxiedDict)
        {
            // Maps each value back with ObjectProxy.TryConvertBack into a new dictionary,
            // reversing ProxyPropDict key by key.
            return proxiedDict?.ToDictionary(p => p.Key, p => ObjectProxy.TryConvertBack(p.Value));
        }
    }
}
