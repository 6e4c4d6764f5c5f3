/*
 * Saves a full-screen screenshot as Share.png under Application.persistentDataPath. ReadlyShare
 * starts ShareScreenShotShare by name, which builds the path and starts CaptureByRect. That
 * coroutine waits for the frame to finish rendering, reads the screen into a texture and writes
 * the PNG, then waits for the file before calling CloseSharePanel.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareHome : MonoBehaviour
{

    public static bool ifTimeLine = true;

    public static ShareHome sic;

    private string mFilePath = string.Empty;

    void Awake()
    {
        sic = this;
    }


    void Update()
    {
    }

    public void CloseSharePanel()
    {
    }

    IEnumerator ShareScreenShotShare()
    {
        mFilePath = Application.persistentDataPath + "/Share.png";
        StartCoroutine(CaptureByRect(new Rect(0f, 0f,Screen.width, Screen.height), mFilePath));
        yield return new WaitForSeconds(0.01f);

    }

    IEnumerator CaptureByRect(Rect mRect, string mFilePath)
    {
        FileInfo info = new FileInfo(mFilePath);

        // ReadPixels copies from the current render target, so reading at end of frame captures
        // the fully drawn screen.
        yield return new WaitForEndOfFrame();

        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();
        byte[] bytes = mTexture.EncodeToPNG();
        Destroy(mTexture);
        File.WriteAllBytes(mFilePath, bytes);
        Debug.Log("路径:" + mFilePath);

        while (!info.Exists)
        {
            yield return new WaitForSeconds(0.1f);
        }

        CloseSharePanel();
    }

    public void ReadlyShare()
    {
        StartCoroutine("ShareScreenShotShare");
    }

}
