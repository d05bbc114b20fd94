// Stand-in for the card engine's base of attributes that add editor metadata to a node port.
using System;

namespace TouhouCardEngine
{
    public abstract class NodeParamMetaAttribute : Attribute
    {
        public abstract IPortMeta toPortMeta();
    }
}
