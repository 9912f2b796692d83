// Stand-in for the MelonLoader host: loads the mod, calls its events, steps coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MelonLoader;

public class MelonInfoAttribute : Attribute
{
    public Type SystemType;
    public string Name;
    /// <summary>
    /// This stub drops version and author, while MelonLoader's attribute keeps them as Version and
    /// Author.
    /// </summary>
    public MelonInfoAttribute(Type type, string name, string version, string author)
    {
        SystemType = type;
        Name = name;
    }
}

public class MelonMod
{
    public static MelonMod Load(Assembly assembly)
    {
        var info = assembly.GetCustomAttribute<MelonInfoAttribute>();
        var mod = (MelonMod)Activator.CreateInstance(info.SystemType);
        MelonLogger.Msg("Loaded " + info.Name);
        mod.OnApplicationStart();
        return mod;
    }
    public void FixedFrames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Input.Down = keys;
            keys = new KeyCode[0];
            OnFixedUpdate();
            MelonCoroutines.Step(0.02f);
        }
    }
    public virtual void OnApplicationStart() { }
    public virtual void OnSceneWasLoaded(int buildIndex, string sceneName) { }
    public virtual void OnFixedUpdate() { }
}

public static class MelonLogger
{
    public static void Msg(string text) => Console.WriteLine(text);
}

public static class MelonCoroutines
{
    public static Dictionary<IEnumerator, float> Running = new();
    public static void Start(IEnumerator routine)
    {
        Running.Remove(routine);
        if (routine.MoveNext())
        {
            Running[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
        }
    }
    public static void Step(float deltaTime)
    {
        foreach (var routine in new List<IEnumerator>(Running.Keys))
        {
            if ((Running[routine] -= deltaTime) <= 0)
            {
                Start(routine);
            }
        }
    }
}
