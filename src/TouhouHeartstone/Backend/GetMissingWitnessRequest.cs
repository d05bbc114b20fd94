/*
 * Carries a min and a max, each set once by the constructor with no check between them, in a
 * serializable class.
 */
namespace TouhouHeartstone.Backend
{
    [System.Serializable]
    class GetMissingWitnessRequest
    {
        public int min { get; }
        public int max { get; }

        public GetMissingWitnessRequest(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
