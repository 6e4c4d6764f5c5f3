/*
 * Shows a smoothed frame rate and an animator count in a UI text every frame. Awake fills a
 * 60-slot ring buffer of frame times with zeros. Each Update overwrites the oldest slot, averages
 * all slots and colors the text by the result. Start caches the scene's Animators once and raises
 * the shadow setting event with 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    public Text _fps;
    List<float> deltaTime;
    int max = 60;
    int index;
    Animator[] animators;

    private static FPSDisplay gInstance = null;
    public static FPSDisplay Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<FPSDisplay>();
            }
            return gInstance;
        }
    }

    void Awake()
    {
        deltaTime = new List<float>();
        for (int i = 0; i < max; i++)
        {
            deltaTime.Add(0.0f);
        }
    }


    void Update()
    {
        deltaTime[index] = Time.deltaTime;
        index = (index + 1) % max;
        float calc = 0;
        for (int i = 0; i < deltaTime.Count; i++)
        {
            calc += deltaTime[i];
        }
        // The average always covers all 60 slots, so during the first 60 frames the zero slots
        // pull it down and the shown rate reads high. For example, 60 slots of 0.02 s average to
        // 0.02, which gives 50 fps; that is not above 50, so the text turns red.
        calc = calc / deltaTime.Count;
        float fps = 1.0f / calc;
        if (fps > 55)
        {
            _fps.color = new Color(0, 0.5f, 0, 1);
        }
        else if (fps > 50)
        {
            _fps.color = new Color(0, 0, 0.5f, 1);
        }
        else
        {
            _fps.color = new Color(0.5f, 0, 0, 1);
        }
        _fps.text = fps.ToString() ;
        int count = 0;
        for(int i = 0; i < animators.Length; i++)
        {
            if(animators[i] != null && animators[i].enabled)
            {
                count++;
            }
        }
        // The second line shows the cached animator total, then how many of those are non-null and
        // enabled. Animators created after Start are not counted.
        _fps.text += "\n" + animators.Length + " " + count.ToString();
    }
    public void Start()
    {
        animators = FindObjectsOfType<Animator>();
        ShadowButtonScript.OnShadowSettingChanged(0);
    }
}
