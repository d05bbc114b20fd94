// Stand-in for the card engine's editor hint naming the events a node raises.
using System;

namespace TouhouCardEngine
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class EventNodeAttribute : Attribute
    {
        public EventNodeAttribute(params Type[] eventTypes)
        {
        }
    }
}
