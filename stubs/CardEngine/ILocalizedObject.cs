// Stand-in for the card engine's localized entries: a key (value) with a translation per language.
namespace TouhouCardEngine.Shared
{
    public interface ILocalizedObject<TKey>
    {
        TKey value { get; }
        string getTranslation(string language);
    }
}
