namespace Game
{
    /// <summary>
    /// Marks on resource paths: "sa:" for the streaming assets and "res:" for assets built into the program.
    /// </summary>
    public static class PathExtensions
    {
        const string STREAMING_ASSETS_PREFIX = "sa:";
        const string RESOURCES_PREFIX = "res:";
        static bool hasPrefix(string path, string prefix, out string rest)
        {
            rest = path != null && path.StartsWith(prefix) ? path.Substring(prefix.Length) : null;
            return rest != null;
        }
        public static bool isStreamingAssetsPath(this string path, out string rest) => hasPrefix(path, STREAMING_ASSETS_PREFIX, out rest);
        public static bool isResourcesPath(this string path, out string rest) => hasPrefix(path, RESOURCES_PREFIX, out rest);
    }
}
