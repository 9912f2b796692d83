/*
 * xUnit tests that drive the HardJazz mod through the stub host, menu and Unity scene rather than
 * a running game. The constructor, which xUnit runs anew for each test, first wipes the shared
 * static state (scene objects, render settings, running coroutines and menu lists), then loads the
 * mod and adds a light named Sun to inspect. Tests act as a player would, pressing menu buttons by
 * their text or advancing fixed frames with keys held, then check the mod's public fields, the
 * lights and RenderSettings. Each fixed frame also advances coroutines by 0.02 s, which the frame
 * counts below rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BulletMenuVR;
using HardJazz;
using MelonLoader;
using UnityEngine;
using Xunit;

public class HardJazzTests
{
    HardJazzClass mod;
    Light sun;

    public HardJazzTests()
    {
        UnityEngine.Object.ClearScene();
        MelonCoroutines.Running.Clear();
        // Shown and Main must be the same new list, so the buttons registered while loading are
        // exactly what the menu shows.
        VrMenu.Shown = VrMenu.Main = new List<VrMenuButton>();
        mod = (HardJazzClass)MelonMod.Load(typeof(HardJazzClass).Assembly);
        sun = new Light { name = "Sun" };
    }

    [Fact]
    public void HardRaveButtonOpensPage()
    {
        Assert.Equal("HardRave", VrMenu.Shown.Single().Text);
        VrMenu.Press("HardRave");
        Assert.Equal(new[] { "Activate", "1x Speed", "2x Speed" }, VrMenu.Shown.Select(b => b.Text));
    }

    [Fact]
    public void ActivateFlipsRaveLighting()
    {
        var muzzle = new Light { name = "MuzzleFlash" };
        VrMenu.Press("HardRave");
        VrMenu.Press("Activate");
        Assert.True(mod.RaveActive);
        Assert.Equal(mod.PinkColor, sun.color);
        Assert.Equal(2.5f, sun.intensity);
        Assert.Equal(1f, muzzle.intensity);
        Assert.Equal(mod.PurpleColor, RenderSettings.subtractiveShadowColor);
        Assert.Equal(80f, RenderSettings.fogEndDistance);
        VrMenu.Press("Activate");
        Assert.False(mod.RaveActive);
        Assert.Equal(1f, sun.intensity);
    }

    [Fact]
    public void SpeedButtonsSetStep()
    {
        VrMenu.Press("HardRave");
        VrMenu.Press("2x Speed");
        Assert.Equal(0.015f, mod.WaitTime);
        VrMenu.Press("1x Speed");
        Assert.Equal(0.05f, mod.WaitTime);
    }

    [Fact]
    public void JKeyNormalThenIntense()
    {
        var log = new StringWriter();
        var stdout = Console.Out;
        // Console output is captured because MelonLogger.Msg writes to the console, and the
        // original writer is put back before asserting.
        Console.SetOut(log);
        // The first J press gives the normal modifier (step 0.05, Sun at 2.5), and a second press
        // switches to the intense step of 0.015.
        mod.FixedFrames(1, KeyCode.J);
        Assert.Equal(2.5f, sun.intensity);
        Assert.Equal(0.05f, mod.WaitTime);
        mod.FixedFrames(1, KeyCode.J);
        Console.SetOut(stdout);
        Assert.Equal(0.015f, mod.WaitTime);
        Assert.EndsWith("normal modifier enabled!\nHardRave intense modifier enabled!\n", log.ToString());
    }

    [Fact]
    public void OverridesTurnRaveOn()
    {
        new GameObject { name = "[RAVE_OVERRIDE_1]" };
        // One fixed frame lets the mod notice the override object. The first override gives the
        // normal step, and adding the second gives the intense one.
        mod.FixedFrames(1);
        Assert.True(mod.RaveActive);
        Assert.Equal(0.05f, mod.WaitTime);
        new GameObject { name = "[RAVE_OVERRIDE_2]" };
        mod.FixedFrames(1);
        Assert.Equal(0.015f, mod.WaitTime);
    }

    [Fact]
    public void CycleRepaintsAndRestarts()
    {
        // 41 frames at 0.02 s come to 0.82 s of coroutine time, which this test treats as enough
        // to finish the first colour cycle.
        mod.FixedFrames(41, KeyCode.J);
        Assert.Equal(mod.CurrentColor, sun.color);
        Assert.Equal(mod.CurrentColor, RenderSettings.fogColor);
        Color afterFirstCycle = mod.CurrentColor;
        // Ten more frames (0.2 s) must change the colour, which shows the cycle keeps running
        // after its first pass.
        mod.FixedFrames(10);
        Assert.NotEqual(afterFirstCycle, mod.CurrentColor);
    }

    [Fact]
    public void SceneLoadResetsRave()
    {
        mod.FixedFrames(1, KeyCode.J);
        // A scene load must clear both the rave flag and the coroutine flag set by the J press.
        mod.OnSceneWasLoaded(0, "Level2");
        Assert.False(mod.RaveActive);
        Assert.False(mod.CorActive);
    }
}
