// Stand-in for the card engine's player interface; the game's files name it only as a type.
namespace TouhouCardEngine.Interfaces
{
    public interface IPlayer { }
}
