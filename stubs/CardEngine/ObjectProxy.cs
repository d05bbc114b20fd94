// Stand-in for the card engine's ObjectProxy: values are stored as they are, so wrapping and unwrapping keep them.
namespace TouhouCardEngine
{
    public static class ObjectProxy
    {
        public static object TryProxy(object value) => value;
        public static object TryConvertBack(object value) => value;
    }
}
