/*
 * Wraps a long constant in a typed proxy, so that a node can carry a value such as a card pool ID
 * and still compare, hash and convert like the raw number. Equality and hashing both go through
 * the wrapped long, so a proxy and a plain long with the same number match. CardPoolIDProxy is the
 * one MessagePack union subtype and adds an explicit cast from long.
 */
using MessagePack;
using MongoDB.Bson.Serialization.Attributes;
using System;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// 使用long类型的常量值，例如UserDefineAnimationID等
    /// </summary>
    [MessagePackObject]
    [Union(0, typeof(CardPoolIDProxy))]
    public abstract class NodeConstProxyLong : INodeConstProxy<long>
    {
        [Key(0)]
        public long value { get; set; }

        public NodeConstProxyLong(long value) => this.value = value;

        /// <summary>
        /// Any INodeConstProxy&lt;long&gt; with the same number is equal, whatever its subclass.
        /// The last branch always returns false, because long.Equals(object) is true only for a
        /// boxed long, which the second branch has already taken.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is INodeConstProxy<long> proxy)
            {
                return this.value.Equals(proxy.value);
            }
            else if (obj is long longValue)
            {
                return this.value.Equals(longValue);
            }
            else
            {
                return this.value.Equals(obj);
            }
        }

        public override int GetHashCode() => value.GetHashCode();

        public static bool operator ==(NodeConstProxyLong lhs, NodeConstProxyLong rhs)
        {
            // A null lhs equals only a null rhs. A null rhs with a non-null lhs falls through to
            // Equals and yields false.
            if (lhs is null)
            {
                return rhs is null;
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(NodeConstProxyLong lhs, NodeConstProxyLong rhs) => !(lhs == rhs);

        public static implicit operator long(NodeConstProxyLong proxy)
        {
            // This uses the overloaded ==, so a null proxy casts to 0 and can't be told apart from
            // a proxy holding 0.
            if (proxy == null)
            {
                return 0;
            }
            return proxy.value;
        }

        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// 卡池ID
    /// </summary>
    public class CardPoolIDProxy : NodeConstProxyLong
    {
        public CardPoolIDProxy(long value) : base(value) { }

        public static explicit operator CardPoolIDProxy(long value)
        {
            return new CardPoolIDProxy(value);
        }
    }
}
