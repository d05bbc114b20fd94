/*
 * Defines an animation by its card pool id and numeric id. It also carries timing settings
 * (duration, block time, persistence) and a string-keyed property bag. Subclasses decide how to
 * create the effect object and which color groups it exposes. Equals and GetHashCode use only
 * cardPoolId and id, so two defines with the same pair are equal whatever their name or
 * properties.
 */
using System.Collections.Generic;
using System.Linq;

using TouhouCardEngine;

using UnityEngine;

namespace Game.Animations
{
    public abstract class AnimationDefine
    {
        private int _id;
        private string _name;

        public long cardPoolId;

        public float duration;
        public float blockTime;
        public bool isPersistent;

        public AnimationType type;

        public AnimationDefine(long cardPoolId, int id, string name)
        {
            this.cardPoolId = cardPoolId;
            _id = id;
            _name = name;
            // blockTime starts at -1 rather than 0, and TableEffect.init copies it into the
            // effect.
            blockTime = -1;
        }

        public AnimationDefine() : this(0, 0, string.Empty) { }

        public abstract TableEffect createEffect(Transform parent);
        public abstract ColorTargetGroup[] getColorTargetGroups();

        public override bool Equals(object obj)
        {
            if (obj is AnimationDefine define)
            {
                // Name and property bag are ignored here, which keeps this in step with
                // GetHashCode.
                return cardPoolId == define.cardPoolId && id == define.id;
            }
            // Anything that is not an AnimationDefine falls back to object reference equality.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + cardPoolId.GetHashCode();
                hash = hash * 31 + id.GetHashCode();
                return hash;
            }
        }

        public virtual int id { get => _id; set => _id = value; }
        public virtual string name { get => _name; set => _name = value; }
        private Dictionary<string, object> _propDict = new Dictionary<string, object>();

        public virtual void setProp<T>(string propName, T value)
        {
            if(propName == "id")
            {
                // The "id" key also writes the id property, which changes equality. The value must
                // box to exactly int, so passing a long throws InvalidCastException.
                this.id = (int)(object)value;
            }
            _propDict[propName] = value;
        }

        public virtual T getProp<T>(string propName)
        {
            if (_propDict.ContainsKey(propName))
            {
                var info = _propDict[propName];
                // A stored value of a different type yields default. For example, an int stored
                // under a key and read as long returns 0.
                if (info is T result) return result;
            }
            return default;
        }

        public virtual bool removeProp(string propName)
        {
            return _propDict.Remove(propName);
        }

        public virtual string[] getPropNames()
        {
            return _propDict.Keys.ToArray();
        }

        public virtual bool hasProp(string propName)
        {
            return _propDict.ContainsKey(propName);
        }

        /// <summary>
        /// Uses getProp&lt;object&gt;, so a missing key reads as null.
        /// </summary>
        public object this[string propName] => getProp<object>(propName);

        public DefineReference getDefineRef()
        {
            return new DefineReference(cardPoolId, id);
        }
    }
}
