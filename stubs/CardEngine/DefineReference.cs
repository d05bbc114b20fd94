// Stand-in for the card engine's DefineReference: a define named by pool id and define id, equal by value.
namespace TouhouCardEngine
{
    public class DefineReference
    {
        public long cardPoolId;
        public int defineId;
        public DefineReference() { }
        public DefineReference(long cardPoolId, int defineId) { this.cardPoolId = cardPoolId; this.defineId = defineId; }
        public DefineReference Clone() => (DefineReference)MemberwiseClone();
        public override bool Equals(object obj) => obj is DefineReference other && other.GetType() == GetType() && other.cardPoolId == cardPoolId && other.defineId == defineId;
        public override int GetHashCode() => cardPoolId.GetHashCode() * 31 + defineId;
        public static bool operator ==(DefineReference a, DefineReference b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(DefineReference a, DefineReference b) => !(a == b);
        public override string ToString() => $"{cardPoolId}:{defineId}";
    }
}
