// Stand-in for Unity: a scene of live objects, lights, colours, render settings, input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public static List<Object> Scene = new();
    public string name;
    public Object()
    {
        Scene.Add(this);
    }
    public static Object[] FindObjectsOfType(Type type)
    {
        Object[] found = Scene.Where(type.IsInstanceOfType).ToArray();
        Array result = Array.CreateInstance(type, found.Length);
        found.CopyTo(result, 0);
        return (Object[])result;
    }
    /// <summary>
    /// Truth here is scene membership, whereas Unity reports whether the object was destroyed.
    /// </summary>
    public static implicit operator bool(Object o) => Scene.Contains(o);
    /// <summary>
    /// Unity has no such method; here it empties the scene and zeroes every render setting.
    /// </summary>
    public static void ClearScene()
    {
        Scene.Clear();
        foreach (var field in typeof(RenderSettings).GetFields())
        {
            field.SetValue(null, Activator.CreateInstance(field.FieldType));
        }
    }
}

public class GameObject : Object
{
    public static GameObject Find(string name) => Scene.OfType<GameObject>().FirstOrDefault(o => o.name == name);
}

public class Light : Object
{
    public Color color;
    public float intensity = 1;
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
    public static Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    public override string ToString() => $"({r:F2}, {g:F2}, {b:F2}, {a:F2})";
}

public enum FogMode { ExponentialSquared = 3 }

public static class RenderSettings
{
    public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor, subtractiveShadowColor, fogColor;
    public static float fogDensity, fogStartDistance, fogEndDistance;
    public static FogMode fogMode;
}

public enum KeyCode { J = 106 }

public static class Input
{
    public static KeyCode[] Down = { };
    public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}
