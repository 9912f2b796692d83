// Stand-in for BulletMenuVR: the VR menu's main buttons and pages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BulletMenuVR;

public class VrMenuButton
{
    public string Text;
    public Action OnClick;
    public VrMenuButton(string text, Action onClick)
    {
        Text = text;
        OnClick = onClick;
    }
}

public class VrMenuPage : List<VrMenuButton>
{
    public void Open() => VrMenu.Shown = this;
}

public class VrMenuPageBuilder : VrMenuPage
{
    public static VrMenuPageBuilder Builder() => new();
    public void AddButton(VrMenuButton button) => Add(button);
    public VrMenuPage Build() => this;
}

public static class VrMenu
{
    public static List<VrMenuButton> Main = new(), Shown = Main;
    public static void RegisterMainButton(VrMenuButton button) => Main.Add(button);
    public static void Press(string text) => Shown.First(b => b.Text == text).OnClick();
}
