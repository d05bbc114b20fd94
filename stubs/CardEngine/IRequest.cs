// Stand-in for the card engine's request interface: what a player is asked to answer; the game's files name it only as a type.
namespace TouhouCardEngine.Interfaces
{
    public interface IRequest { }
}
