// Stand-in for the card engine's PortDefine (smallest form the card pools need): the value type a port takes.
using System;

namespace TouhouCardEngine
{
    public class PortDefine
    {
        public Type type;
    }
}
