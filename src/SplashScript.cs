/*
 * Caps the frame rate at 60, waits _delay seconds (3 by default), then loads the scene at build
 * index 1.
 */
using System.Collections;
using UnityEngine;

public class SplashScript : MonoBehaviour
{
    [SerializeField]
    private float _delay = 3f;

    [SerializeField]
    private string _loadLevelName = "menu";

    void Start()
    {
        Application.targetFrameRate = 60;
        StartCoroutine(LoadMenu());
    }

    IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(_delay);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
