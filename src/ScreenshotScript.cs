/*
 * Captures a screenshot through a dedicated camera and overlay canvas, saves it as a PNG, and can
 * hand the file to the share code. The camera and canvas stay hidden except during the capture
 * coroutine that MakeScreenshot starts. The other public methods set a static timeline flag on
 * ShareHome, or hide the share icon and show the settings object.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenshotScript : MonoBehaviour
{
    [SerializeField]
    private Camera      _cameraToScreen;
    [SerializeField]
    private GameObject  _screenshotCanvas;

    [SerializeField]
    private bool _saveScreenshow;
    [SerializeField]
    private bool _sharePanel = true;

    [SerializeField]
    private GameObject _shareIcon;
    [SerializeField]
    private GameObject _setting;

    public bool SharePanel
    {
        get
        {
            return _sharePanel;
        }
        set
        {
            _sharePanel = value;
        }
    }

    public bool SaveScreenshow
    {
        get
        {
            return _saveScreenshow;
        }
        set
        {
            _saveScreenshow= value;
        }
    }

    void Awake()
    {
        _cameraToScreen.gameObject.SetActive(false);
        _screenshotCanvas.SetActive(false);
    }

    public void MakeScreenshot()
    {

        SFXControllerScript.Instance.Play("play");
        StartCoroutine(SaveScreenshot_RenderToTexAsynch());
    }

    IEnumerator SaveScreenshot_RenderToTexAsynch()
    {
        _screenshotCanvas.SetActive(true);
        _cameraToScreen.gameObject.SetActive(true);

        // Waiting for the end of the frame lets the canvas and camera that were just switched on
        // finish the current frame before the manual render.
        yield return new WaitForEndOfFrame();
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        _cameraToScreen.targetTexture = rt;
        _cameraToScreen.Render();
        // ReadPixels copies from the active render texture, so the camera's target must be made
        // active first and reset afterwards.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        _cameraToScreen.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        _cameraToScreen.gameObject.SetActive(false);
        _screenshotCanvas.SetActive(false);
        yield return null;

        if(_saveScreenshow || _sharePanel)
        {
            // The file name is fixed, so each capture overwrites the previous one. When neither
            // flag is set, nothing is written and the texture is just destroyed.
            string path = Application.persistentDataPath + "/screen.png";
            byte[] bytes = screenShot.EncodeToPNG();
            File.WriteAllBytes(path, bytes);

            if (_sharePanel)
            {
                ShareScript.ShareImage(path);
            }
        }
        Destroy(screenShot);
    }

    public void ifTimeLineT()
    {
        ShareHome.ifTimeLine = true;
    }
    
    public void ifTimeLineF()
    {
        ShareHome.ifTimeLine = false;
    }

    public void Share_Start()
    {
    }

    public void NoShow()
    {
        _shareIcon.SetActive(false);
        _setting.SetActive(true);
    }
}
