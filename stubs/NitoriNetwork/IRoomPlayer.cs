// Stand-in for NitoriNetwork's room player: named values kept on a player of a room, and its loading state.
namespace NitoriNetwork.Common
{
    public interface IRoomPlayer
    {
        bool hasProp(string name);
        T getProp<T>(string name);
        void setProp(string name, object value);
    }

    public enum PlayerLoadState
    {
        None
    }
}
