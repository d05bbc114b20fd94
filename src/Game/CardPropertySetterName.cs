/*
 * Wraps a string constant, such as a card type, pile name or keyword, in a typed proxy, with thin
 * subclasses that give each kind its own type and an explicit cast from string. Comparison and
 * hashing go through the wrapped string, so proxies of different subclasses holding the same text
 * are equal, and so is the plain string. MessagePack writes the value under key 0 and restores the
 * concrete subclass from the Union table. BSON writes the private field, and write-only legacy
 * properties feed old documents into that same field. CardPropertyNameItem is a plain record of a
 * property's value, display name and allowed get and set access.
 */
using MessagePack;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization;
using System;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// 使用string类型的常量值，例如CardType、PileName等
    /// </summary>
    [MessagePackObject]
    [Union(0, typeof(CardPropertySetterName))]
    [Union(1, typeof(CardPropertyGetterName))]
    [Union(2, typeof(CardDefinePropertyGetterName))]
    [Union(3, typeof(CardType))]
    [Union(4, typeof(EffectTag))]
    [Union(5, typeof(EventArgReference))]
    [Union(6, typeof(EventVarName))]
    [Union(7, typeof(KeywordName))]
    [Union(8, typeof(NodeConstProxyString))]
    [Union(9, typeof(PileName))]
    [Union(10, typeof(TypeName))]
    [Union(11, typeof(CardTagName))]
    public abstract class NodeConstProxyString : TouhouCardEngine.INodeConstProxy<string>
    {
        /// <summary>
        /// This is the only storage behind value, and BsonElement makes BSON write this private
        /// field instead of the property.
        /// </summary>
        [BsonElement] private string _value;

        /// <summary>
        /// A document that stored the value under the auto-property's backing-field name sets
        /// _value through this setter. The getter returns null, so BsonIgnoreIfDefault keeps the
        /// key out of newly written documents.
        /// </summary>
        [Obsolete("仅用于序列化兼容，之后会移除该属性")]
        [BsonIgnoreIfDefault, BsonElement("<value>k__BackingField")]
        private string valueBackingField
        {
            get => null;
            set => _value = value;
        }

        /// <summary>
        /// BsonIgnore keeps the value from being written twice to BSON, since _value already
        /// carries it.
        /// </summary>
        [BsonIgnore]
        [Key(0)]
        public string value
        {
            get => _value;

            set => _value = value;
        }

        public NodeConstProxyString(string value) => this.value = value;

        /// <summary>
        /// The comparison is an ordinal string comparison, so CardType("Minion") equals
        /// PileName("Minion") and the string "Minion". The last branch returns false for any
        /// non-string object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is INodeConstProxy<string> proxy)
            {
                return this.value.Equals(proxy.value);
            }
            else if(obj is string stringValue)
            {
                return this.value.Equals(stringValue);
            }
            else
            {
                return this.value.Equals(obj);
            }
        }

        /// <summary>
        /// Hashing the raw string keeps the hash consistent with Equals, so a proxy and its plain
        /// string land in the same bucket.
        /// </summary>
        public override int GetHashCode() => value.GetHashCode();

        public static bool operator ==(NodeConstProxyString lhs, NodeConstProxyString rhs)
        {
            // A null reference and a proxy whose value is null count as equal, so new
            // CardType(null) == null is true.
            if (lhs is null || lhs.value == null)
            {
                return rhs is null || rhs.value == null;
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(NodeConstProxyString lhs, NodeConstProxyString rhs) => !(lhs == rhs);

        public static implicit operator string(NodeConstProxyString proxy)
        {
            // This is the overloaded ==, so a proxy holding null also reaches this branch, and
            // either way the result is null.
            if (proxy == null)
            {
                return null;
            }
            return proxy.value;
        }

        /// <summary>
        /// This returns the raw string, or null when no value is set.
        /// </summary>
        public override string ToString() => value;
    }

    /// <summary>
    /// 卡牌属性设置器名
    /// </summary>
    public class CardPropertySetterName : NodeConstProxyString
    {
        /// <summary>
        /// Each subclass only forwards the string to the base. Its explicit cast always builds a
        /// new instance, so casting a null string gives a proxy holding null, not a null reference.
        /// </summary>
        public CardPropertySetterName(string name) : base(name) { }
        public static explicit operator CardPropertySetterName(string str) => new CardPropertySetterName(str);
    }

    /// <summary>
    /// 卡牌属性取值名
    /// </summary>
    public class CardPropertyGetterName : NodeConstProxyString
    {
        public CardPropertyGetterName(string name) : base(name) { }
        public static explicit operator CardPropertyGetterName(string str) => new CardPropertyGetterName(str);
    }

    /// <summary>
    /// 卡牌定义属性取值名
    /// </summary>
    public class CardDefinePropertyGetterName : NodeConstProxyString
    {
        public CardDefinePropertyGetterName(string name) : base(name) { }
        public static explicit operator CardDefinePropertyGetterName(string str) => new CardDefinePropertyGetterName(str);
    }

    /// <summary>
    /// 卡牌定义属性设置器名
    /// </summary>
    public class CardDefinePropertySetterName : NodeConstProxyString
    {
        public CardDefinePropertySetterName(string name) : base(name) { }
        public static explicit operator CardDefinePropertySetterName(string str) => new CardDefinePropertySetterName(str);
    }


    [Serializable]
    public struct CardPropertyNameItem
    {
        public string value;
        public string name;
        public bool canGet;
        public bool canSet;
        public bool canDefineGet;
        public bool canDefineSet;

        /// <summary>
        /// With only value and name given, the item is readable, and gettable and settable on the
        /// definition, but not settable on the card unless canSet is passed. For example, ("cost",
        /// "Cost") gives canGet true, canSet false, canDefineGet true, canDefineSet true.
        /// </summary>
        public CardPropertyNameItem(string value, string name, bool canGet = true, bool canSet = false, bool canDefineGet = true, bool canDefineSet = true)
        {
            this.value = value;
            this.name = name;
            this.canGet = canGet;
            this.canSet = canSet;
            this.canDefineGet = canDefineGet;
            this.canDefineSet = canDefineSet;
        }
    }

    public class CardTagName : NodeConstProxyString
    {
        public CardTagName(string name) : base(name) { }
        public static explicit operator CardTagName(string str) => new CardTagName(str);
    }

    /// <summary>
    /// 卡牌类型/Card.type属性
    /// </summary>
    public class CardType : NodeConstProxyString
    {
        public CardType(string name) : base(name) { }
        public static explicit operator CardType(string str) => new CardType(str);
    }

    /// <summary>
    /// 效果标签
    /// </summary>
    [Serializable]
    public class EffectTag : NodeConstProxyString
    {
        /// <summary>
        /// Reading a BSON document with an "effectTag" element forwards it to value. The getter
        /// returns null, so BsonIgnoreIfNull leaves it out on write, and IgnoreMember keeps it out
        /// of MessagePack.
        /// </summary>
        [IgnoreMember]
        [BsonIgnoreIfNull]
        [BsonElement]
        [Obsolete("请使用value。该属性仅用于序列化兼容，之后会移除该属性")]
        public string effectTag
        {
            get => null;
            set => this.value = value;
        }

        public EffectTag(string value) : base(value) { }

        public static explicit operator EffectTag(string value)
        {
            return new EffectTag(value);
        }
    }

    [Serializable]
    [Obsolete]
    public class EventArgReference : NodeConstProxyString
    {
        /// <summary>
        /// This follows the same pattern as EffectTag.effectTag: an "eventName" element is read
        /// into value and is never written back.
        /// </summary>
        [IgnoreMember]
        [BsonIgnoreIfNull]
        [BsonElement]
        [Obsolete("请使用value。该属性仅用于序列化兼容，之后会移除该属性")]
        public string eventName
        {
            get => null;
            set => this.value = value;
        }

        public EventArgReference(string value) : base(value) { }

        public static explicit operator EventArgReference(string str) => new EventArgReference(str);
    }

    /// <summary>
    /// 事件变量名
    /// </summary>
    [Serializable]
    public class EventVarName : NodeConstProxyString
    {
        public EventVarName(string value) : base(value) { }
        public static explicit operator EventVarName(string str) => new EventVarName(str);
    }

    /// <summary>
    /// 关键词名
    /// </summary>
    public class KeywordName : NodeConstProxyString
    {
        public KeywordName(string name) : base(name) { }
        public static explicit operator KeywordName(string str) => new KeywordName(str);
    }

    /// <summary>
    /// 牌堆名
    /// </summary>
    public class PileName : NodeConstProxyString
    {
        public PileName(string name) : base(name) { }
        public static explicit operator PileName(string str) => new PileName(str);
    }

    [System.Serializable]
    public class TypeName : NodeConstProxyString
    {
        public TypeName(string value) : base(value) { }

        public static explicit operator TypeName(string str) => new TypeName(str);
    }
}
