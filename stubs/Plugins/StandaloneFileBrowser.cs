// Stand-in for the StandaloneFileBrowser plugin: the open dialog answers with the file the host's `pick` named.
using System;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;
        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        /// <summary>The picked file, or no path when nothing was picked.</summary>
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            var path = UnityStandIn.FileDialogs.take();
            return path == null ? Array.Empty<string>() : new[] { path };
        }
    }
}
