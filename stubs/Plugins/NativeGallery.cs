// Stand-in for the NativeGallery plugin: the picked image is the one the host's `pick` named.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    public static Permission GetImageFromGallery(Action<string> callback, string title = "", string mime = "image/*")
    {
        callback?.Invoke(UnityStandIn.FileDialogs.take());
        return Permission.Granted;
    }

    /// <summary>The image at the path, or null when it can't be read as an image.</summary>
    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true, bool generateMipmaps = true)
    {
        var texture = new Texture2D(2, 2);
        return File.Exists(imagePath) && texture.LoadImage(File.ReadAllBytes(imagePath)) ? texture : null;
    }

    public static void OpenSettings() { }
}
