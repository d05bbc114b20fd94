// Stand-in for the card engine's view of an event in the history: its define and the event it happened in.
namespace TouhouCardEngine
{
    public interface IEventArg
    {
        EventDefine define { get; }
        IEventArg parent { get; }
    }
}
