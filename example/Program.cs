// The example host: loads HardRave and runs a command a line from standard input.
using System;
using System.Reflection;
using BulletMenuVR;
using MelonLoader;
using UnityEngine;
using static UnityEngine.RenderSettings;

// Loading creates the mod type named by the assembly's MelonInfo attribute and runs its
// OnApplicationStart before the first menu is printed.
MelonMod mod = MelonMod.Load(Assembly.Load("HardJazz"));
ShowMenu();
string line;
while ((line = Console.ReadLine()) != null)
{
    // The argument is everything after the first space. With no space, IndexOf gives -1, so the
    // argument is the whole line: "frames" alone gives arg "frames".
    string arg = line.Substring(line.IndexOf(' ') + 1);
    // Only the first word picks the command, and an unknown command matches no case, so nothing
    // happens for it.
    switch (line.Split(' ')[0])
    {
        case "light":
            new Light { name = arg };
            break;
        case "spawn":
            new GameObject { name = arg };
            break;
        case "scene":
            // Emptying the scene and resetting render settings first imitates a fresh level before
            // the mod is told of the load.
            UnityEngine.Object.ClearScene();
            mod.OnSceneWasLoaded(0, arg);
            break;
        case "press":
            VrMenu.Press(arg);
            ShowMenu();
            break;
        case "key":
            // The key counts as pressed only during this single fixed frame.
            mod.FixedFrames(1, Enum.Parse<KeyCode>(arg));
            break;
        case "frames":
            // Each frame also advances coroutines by 0.02 s, so "frames 50" moves them on by one
            // second before the lights and render settings are printed.
            mod.FixedFrames(int.Parse(arg));
            foreach (Light l in UnityEngine.Object.FindObjectsOfType(typeof(Light)))
            {
                Console.WriteLine($"{l.name} {l.color} x{l.intensity}");
            }
            Console.WriteLine($"ambient {ambientSkyColor} {ambientEquatorColor} {ambientGroundColor}, fog {fogColor} {fogMode} {fogDensity}");
            break;
    }
}

void ShowMenu() => Console.WriteLine("Menu: " + string.Join(", ", VrMenu.Shown.ConvertAll(b => b.Text)));
