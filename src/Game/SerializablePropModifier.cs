/*
 * Stores engine property modifiers for MessagePack and rebuilds them. The abstract base copies the
 * property name, value and set flag, passing the value through ObjectProxy.TryProxy on the way in.
 * Each subclass's toModifier creates a new engine modifier of its matching type and hands it to
 * fill, which reverses the proxying and copies the three fields back. The Union attributes let a
 * field typed as the base hold any of the eight subclasses, tagged by number.
 */
using System;
using MessagePack;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The stored form of a buff's property modifier: the property, the value and whether it sets or adds.
    /// </summary>
    [Union(0, typeof(SerializableCustomPropertyModifier))]
    [Union(1, typeof(SerializableKeywordsModifier))]
    [Union(2, typeof(SerializableTagModifier))]
    [Union(3, typeof(SerializableAttackModifier))]
    [Union(4, typeof(SerializableDamageReduceModifier))]
    [Union(5, typeof(SerializableCostModifier))]
    [Union(6, typeof(SerializableLifeModifier))]
    [Union(7, typeof(SerializableSpellDamageModifier))]
    [MessagePackObject]
    public abstract class SerializablePropModifier
    {
        /// <summary>
        /// Keys 0 to 2 are the whole stored layout, since no subclass adds keys, so every kind
        /// serializes the same three fields.
        /// </summary>
        [Key(0)]
        public string propName;
        /// <summary>
        /// Holds the proxied form that TryProxy returns, not the engine's raw value, so read it
        /// back only through fill.
        /// </summary>
        [Key(1)]
        public object value;
        [Key(2)]
        public bool isSet;

        /// <summary>
        /// With the subclasses' public parameterless constructors, this lets MessagePack create an
        /// empty object before it sets the keyed fields.
        /// </summary>
        protected SerializablePropModifier() { }
        protected SerializablePropModifier(PropModifier modifier)
        {
            propName = modifier.propName;
            // TryProxy here and TryConvertBack in fill form a pair, so a change to one side needs
            // the matching change on the other.
            value = ObjectProxy.TryProxy(modifier.value);
            isSet = modifier.isSet;
        }
        /// <summary>
        /// Each subclass returns a new modifier of its own engine type, so a modifier comes back as
        /// the kind it was stored as.
        /// </summary>
        public abstract PropModifier toModifier();
        /// <summary>
        /// It is generic so the caller gets back the concrete type it passed in. The method changes
        /// that same instance and returns it.
        /// </summary>
        protected T fill<T>(T modifier) where T : PropModifier
        {
            modifier.propName = propName;
            modifier.value = ObjectProxy.TryConvertBack(value);
            modifier.isSet = isSet;
            return modifier;
        }
    }

    [MessagePackObject]
    public class SerializableCustomPropertyModifier : SerializablePropModifier
    {
        public SerializableCustomPropertyModifier() { }
        public SerializableCustomPropertyModifier(CustomPropertyModifier modifier) : base(modifier) { }
        /// <summary>
        /// Every subclass below follows this pattern. A new kind needs a subclass here and a new
        /// Union tag on the base.
        /// </summary>
        public override PropModifier toModifier() => fill(new CustomPropertyModifier());
    }

    [MessagePackObject]
    public class SerializableKeywordsModifier : SerializablePropModifier
    {
        public SerializableKeywordsModifier() { }
        public SerializableKeywordsModifier(KeywordsModifier modifier) : base(modifier) { }
        public override PropModifier toModifier() => fill(new KeywordsModifier());
    }

    [MessagePackObject]
    public class SerializableTagModifier : SerializablePropModifier
    {
        public SerializableTagModifier() { }
        public SerializableTagModifier(TagModifier modifier) : base(modifier) { }
        public override PropModifier toModifier() => fill(new TagModifier());
    }

    [MessagePackObject]
    public class SerializableAttackModifier : SerializablePropModifier
    {
        public SerializableAttackModifier() { }
        public SerializableAttackModifier(AttackModifier modifier) : base(modifier) { }
        public override PropModifier toModifier() => fill(new AttackModifier());
    }

    [MessagePackObject]
    public class SerializableDamageReduceModifier : SerializablePropModifier
    {
        public SerializableDamageReduceModifier() { }
        public SerializableDamageReduceModifier(DamageReduceModifier modifier) : base(modifier) { }
        public override PropModifier toModifier() => fill(new DamageReduceModifier());
    }

    [MessagePackObject]
    public class SerializableCostModifier : SerializablePropModifier
    {
        public SerializableCostModifier() { }
        public SerializableCostModifier(CostModifier modifier) : base(modifier) { }
        public override PropModifier toModifier() => fill(new CostModifier());
    }

    [MessagePackObject]
    public class SerializableLifeModifier : SerializablePropModifier
    {
        public SerializableLifeModifier() { }
        public SerializableLifeModifier(LifeModifier modifier) : base(modifier) { }
        public override PropModifier toModifier() => fill(new LifeModifier());
    }

    [MessagePackObject]
    public class SerializableSpellDamageModifier : SerializablePropModifier
    {
        public SerializableSpellDamageModifier() { }
        public SerializableSpellDamageModifier(SpellDamageModifier modifier) : base(modifier) { }
        /// <summary>
        /// Union tag 7 is written into the stored data, so the existing tag numbers must not be
        /// reassigned.
        /// </summary>
        public override PropModifier toModifier() => fill(new SpellDamageModifier());
    }
}
