// Stand-in for the card engine's TypeFinder: a type by its serialized name.
using System;

namespace TouhouCardEngine
{
    public delegate Type TypeFinder(string typeName);
}
