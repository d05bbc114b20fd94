/*
 * A serializable copy of a BuffExistLimitDefine holding its trigger time and count; toDefine
 * builds a new define from them. eventName is read only when triggerTime is null.
 */
using System;
using MessagePack;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TouhouCardEngine;

namespace Game
{

    [Serializable]
    [MessagePackObject]
    public class SerializableBuffExistLimitDefine
    {
        [Key(0)]
        public EventTriggerTime triggerTime;
        /// <summary>
        /// The constructor never sets eventName, so only deserialized data can fill it, and
        /// IgnoreMember keeps it out of MessagePack.
        /// </summary>
        [IgnoreMember]
        [Obsolete]
        public string eventName;
        [Key(1)]
        public int count;
        public SerializableBuffExistLimitDefine()
        {

        }
        public SerializableBuffExistLimitDefine(BuffExistLimitDefine define)
        {
            this.triggerTime = define.triggerTime;
            this.count = define.count;
        }
        public BuffExistLimitDefine toDefine()
        {
            // When triggerTime is absent, it is rebuilt from eventName in the built-in card pool.
            var timeTrigger = this.triggerTime == null ? EventTriggerTime.fromName(CardManager.BUILTIN_POOL_ID, this.eventName) : this.triggerTime;
            return new BuffExistLimitDefine()
            {
                triggerTime = timeTrigger,
                count = count
            };
        }
    }
}
