// Stand-in for the NativeFilePicker plugin: the picked file is the one the host's `pick` named; an export copies the file there.
using System;
using System.IO;

public static class NativeFilePicker
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    /// <summary>Answers at once with the picked file, or null when nothing was picked.</summary>
    public static Permission PickFile(Action<string> callback, params string[] allowedFileTypes)
    {
        callback?.Invoke(UnityStandIn.FileDialogs.take());
        return Permission.Granted;
    }

    /// <summary>Copies the file to the picked destination; false when nothing was picked.</summary>
    public static Permission ExportFile(string filePath, Action<bool> callback)
    {
        var destination = UnityStandIn.FileDialogs.take();
        if (!string.IsNullOrEmpty(destination))
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(destination));
            Directory.CreateDirectory(dir);
            File.Copy(filePath, destination, true);
        }
        callback?.Invoke(!string.IsNullOrEmpty(destination));
        return Permission.Granted;
    }

    public static void OpenSettings() { }
}
