using UnityEngine;

public static class ShareScript
{
    /// <summary>
    /// Hands the image file to the Android side to share.
    /// </summary>
    public static void ShareImage(string path)
    {
        new AndroidJavaClass("com.evlavia.jelly.MainActivity").CallStatic("shareImage", path);
    }
}
