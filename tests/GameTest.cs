// Shared set-up for the tests: a clean scene and clean prefs for each test; the log lines the stand-ins write.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    /// <summary>Exceptions the engine caught in game code; a test fails on any it leaves here.</summary>
    protected readonly List<string> Exceptions = new List<string>();

    // The prefs live under a fresh HOME of the tests' own, never the player's.
    static GameTest() => Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Application.logMessageReceived += OnLog;
    }

    // Adds T to g (or a new object) as a scene load would: serialized fields (name, value pairs) set before Awake.
    protected static T Make<T>(GameObject g, params object[] fields) where T : Component
    {
        g ??= new GameObject(typeof(T).Name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Engine.SetField(c, (string)fields[i], fields[i + 1]);
        g.SetActive(true);
        return c;
    }

    protected static T Make<T>(params object[] fields) where T : Component => Make<T>(null, fields);

    /// <summary>The sound object most scripts play through, as the scene has it; returns its source.</summary>
    protected static AudioSource Sfx()
    {
        GameObject sfx = new GameObject("sfx");
        sfx.AddComponent<AudioHighPassFilter>();
        AudioSource source = sfx.AddComponent<AudioSource>();
        sfx.AddComponent<SFXControllerScript>();
        return source;
    }

    /// <summary>The HUD on its animator, with its labels.</summary>
    protected static HudScript Hud(out Text best, out Text score, out Text coins) =>
        Make<HudScript>(Make<Animator>().gameObject, "_bestScore", best = Make<Text>(), "_currentScore", score = Make<Text>(),
            "_screenshotScore", Make<Text>(), "_coins", coins = Make<Text>());

    /// <summary>A task slot with the nodes Task finds (the claim and done buttons hidden).</summary>
    protected static GameObject Slot()
    {
        GameObject slot = new GameObject("slot");
        foreach (string n in "ButtonShow ButtonHide ButtonFinish TaskReward TaskDescribe TaskSli Speedofprogress".Split())
        {
            GameObject c = new GameObject(n);
            c.transform.SetParent(slot.transform);
            c.AddComponent<Text>();
            c.AddComponent<Image>();
            c.SetActive(n != "ButtonShow" && n != "ButtonFinish");
        }
        return slot;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        Log.Add(condition);
        if (type == LogType.Exception) Exceptions.Add(condition);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        Xunit.Assert.Empty(Exceptions);
    }
}
