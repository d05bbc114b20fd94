// Stand-in for the card engine's error for a define that no loaded card pool has.
using System;

namespace TouhouCardEngine
{
    public class UnknowDefineException : Exception
    {
        public UnknowDefineException(long cardPoolId, int defineId) : base($"No loaded card pool has the define {cardPoolId}:{defineId}.")
        {
        }
    }
}
