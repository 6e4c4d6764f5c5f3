// Shared set-up for the tests: a clean scene and clean prefs for each test; the log lines the stand-ins write.
using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    /// <summary>Exceptions the engine caught in game code; a test fails on any it leaves here.</summary>
    protected readonly List<string> Exceptions = new List<string>();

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
