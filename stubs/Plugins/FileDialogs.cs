// Stand-in for the file dialogs (NativeFilePicker, NativeGallery, StandaloneFileBrowser): they answer with
// the file that the host's `pick` command named, once.
namespace UnityStandIn
{
    public static class FileDialogs
    {
        static string next;
        public static void pick(string path) => next = path;
        /// <summary>The picked file, or null when nothing was picked (a cancelled dialog).</summary>
        public static string take()
        {
            var path = next;
            next = null;
            return path;
        }
    }
}
