/*
 * A parameter or return-value attribute that records an event type. It is turned into an
 * EventTypePortMeta carrying that type.
 */
using System;

namespace Game {
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    public class NodeParamEventTypeAttribute : TouhouCardEngine.NodeParamMetaAttribute {
        public NodeParamEventTypeAttribute(Type eventType) {
            this.eventType = eventType;
        }

        /// <summary>
        /// Each call creates a new port meta that copies the attribute's eventType.
        /// </summary>
        public override TouhouCardEngine.IPortMeta toPortMeta() {
            return new EventTypePortMeta(this);
        }

        public Type eventType { get; }
    }

    public class EventTypePortMeta : TouhouCardEngine.IPortMeta {
        public EventTypePortMeta(NodeParamEventTypeAttribute attr) {
            this.eventType = attr.eventType;
        }

        public Type eventType { get; }
    }
}
