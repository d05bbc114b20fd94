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
        /// MessagePack ignores this field, so it can only be filled from BSON data.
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
            // When triggerTime is absent, it is rebuilt from eventName with 0 as the first
            // argument.
            var timeTrigger = this.triggerTime == null ? EventTriggerTime.fromName(0, this.eventName) : this.triggerTime;
            return new BuffExistLimitDefine()
            {
                triggerTime = timeTrigger,
                count = count
            };
        }
    }
}
