/*
 * Adds a VR menu page and a J key binding that tint scene lights pink, raise their intensity and
 * set pink and purple ambient and fog settings. While RaveActive is set, OnFixedUpdate keeps one
 * RunColorCycle coroutine going at a time, guarded by CorActive. Each cycle picks a random palette
 * entry and moves every light, the ambient colors and the fog color toward it through
 * UpdateColors, pausing WaitTime seconds per step. Marker objects in a scene can force the effect
 * on, and loading a scene clears both flags.
 */
using BulletMenuVR;
using MelonLoader;
using System.Collections;
using UnityEngine;

[assembly: MelonInfo(typeof(HardJazz.HardJazzClass), "HardRave", "1.0.0", "HardJazz")]

namespace HardJazz
{
    public class HardJazzClass : MelonMod
    {
        /// <summary>
        /// Builds the page once at startup; it is reached only through the main-menu button
        /// registered at the end, whose closure captures it.
        /// </summary>
        public override void OnApplicationStart()
        {
            VrMenuPageBuilder builder = VrMenuPageBuilder.Builder();
            builder.AddButton(new VrMenuButton("Activate", () =>
            {
                // Toggling this flag starts or stops the color cycling, since OnFixedUpdate starts
                // RunColorCycle only while it is true.
                RaveActive = !RaveActive;
                Light[] FindAllLights = (Light[])UnityEngine.Object.FindObjectsOfType(typeof(Light));
                foreach (Light l in FindAllLights)
                {
                    // Lights whose names start with "Muzzle" keep their color and intensity.
                    if (l.name.StartsWith("Muzzle"))
                    {
                        continue;
                    }
                    l.color = PinkColor;
                    // Multiplying by 2.5 on activation and by 0.4 on deactivation restores the
                    // earlier intensity for the same lights, e.g. 2 becomes 5, then 2 again.
                    l.intensity *= RaveActive ? 2.5f : 1 / 2.5f;
                }
                RenderSettings.ambientGroundColor = PurpleColor;
                RenderSettings.ambientEquatorColor = PinkColor;
                RenderSettings.ambientGroundColor = PinkColor;
                RenderSettings.subtractiveShadowColor = PurpleColor;
                RenderSettings.fogDensity = 0.1f;
                RenderSettings.fogStartDistance = 30;
                RenderSettings.fogEndDistance = 80;
                RenderSettings.fogMode = FogMode.ExponentialSquared;
            }));
            builder.AddButton(new VrMenuButton("1x Speed", () =>
            {
                // WaitTime is the pause before each RunColorCycle step, so a smaller value makes
                // colors shift faster.
                WaitTime = 0.05f;
            }));
            builder.AddButton(new VrMenuButton("2x Speed", () =>
            {
                WaitTime = 0.015f;
            }));
            VrMenuPage HardRavePage = builder.Build();
            VrMenu.RegisterMainButton(new VrMenuButton("HardRave", () =>
            {
                HardRavePage.Open();
            }));
        }
        public override void OnSceneWasLoaded(int buildIndex, string sceneName)
        {
            // Clearing CorActive here lets a new cycle start once the effect is switched on again
            // in the new scene.
            RaveActive = false;
            CorActive = false;
        }

        public bool RaveActive = false;
        public bool CorActive = false;
        public float WaitTime = 0.05f;
        public Color PinkColor = new Color(1, 0.7529412f, 0.79607844f, 0);
        public Color PurpleColor = new Color(0.37254903f, 0.02745098f, 0.37254903f, 0);
        /// <summary>
        /// Holds the blended color between calls, so each UpdateColors step starts from where the
        /// previous one stopped.
        /// </summary>
        public Color CurrentColor = new Color(1, 0.7529412f, 0.79607844f, 0);
        public Color[] Colors = new Color[]
        {    
            new Color(0.8901961f, 0.10980392f, 0.4745098f, 0),
            new Color(0.85882354f, 0.24313726f, 0.69411767f),
            new Color(0.7490196f, 0.2509804f, 0.7490196f, 0),
            new Color(0.78039217f, 0.14117648f, 0.69411767f, 0),
            new Color(0.8745098f, 0.4509804f, 1, 0),
            new Color(0, 1, 1, 0),
            new Color(0, 0.7490196f, 1, 0),
            new Color(0.3019608f, 0.3019608f, 1, 0),
            new Color(0.29803923f, 0.73333335f, 0.09019608f, 0),
            new Color(0.22352941f, 0.88235295f, 0.078431375f, 0)
        };
        public void UpdateColors(Color colorToSwitch, float amountToLerp)
        {
            // Lerp moves each channel a fraction of the way to the target; with amount 0.05, a
            // channel at 1 heading to 0 becomes 0.95.
            CurrentColor = Color.Lerp(CurrentColor, colorToSwitch, amountToLerp);
            Light[] FindAllLights = (Light[])UnityEngine.Object.FindObjectsOfType(typeof(Light));
            foreach (Light l in FindAllLights)
            {
                // Unlike activation, this recolors every light, Muzzle ones included.
                l.color = CurrentColor;
            }
            RenderSettings.ambientSkyColor = CurrentColor;
            RenderSettings.ambientEquatorColor = CurrentColor;
            RenderSettings.fogColor = CurrentColor;
        }
        public override void OnFixedUpdate()
        {
            // The first J press applies the Activate setup, raising intensity only; a later press
            // only selects the faster wait.
            if (Input.GetKeyDown(KeyCode.J) && RaveActive == false)
            {
                MelonLogger.Msg("HardRave normal modifier enabled!");
                RaveActive = true;
                Light[] FindAllLights = (Light[])UnityEngine.Object.FindObjectsOfType(typeof(Light));
                foreach (Light l in FindAllLights)
                {
                    if (l.name.StartsWith("Muzzle"))
                    {
                        continue;
                    }
                    l.color = PinkColor;
                    l.intensity *= 2.5f;
                }
                RenderSettings.ambientGroundColor = PurpleColor;
                RenderSettings.ambientEquatorColor = PinkColor;
                RenderSettings.ambientGroundColor = PinkColor;
                RenderSettings.subtractiveShadowColor = PurpleColor;
                RenderSettings.fogDensity = 0.1f;
                RenderSettings.fogStartDistance = 30;
                RenderSettings.fogEndDistance = 80;
                RenderSettings.fogMode = FogMode.ExponentialSquared;
            }
            else if (Input.GetKeyDown(KeyCode.J) && RaveActive == true)
            {
                WaitTime = 0.015f;
                MelonLogger.Msg("HardRave intense modifier enabled!");
            }
            // Either marker object forces the effect on at every fixed update while it exists; the
            // second also forces the fast wait.
            if (GameObject.Find("[RAVE_OVERRIDE_1]"))
            {
                RaveActive = true;
            }
            if (GameObject.Find("[RAVE_OVERRIDE_2]"))
            {
                RaveActive = true;
                WaitTime = 0.015f;
            }
            if (RaveActive == true)
            {
                // CorActive keeps a single cycle running; RunColorCycle clears it on finishing so
                // the next fixed update starts another.
                if (CorActive == false)
                {
                    CorActive = true;
                    MelonCoroutines.Start(RunColorCycle());
                }
            }
        }
        public IEnumerator RunColorCycle()
        {
            System.Random r = new System.Random();
            // Next(0, Length) returns an index from 0 to Length-1, so any palette entry can be
            // chosen.
            int random = r.Next(0, Colors.Length);
            Color RandColor = Colors[random];
            for (float i = 0; i <= 1; i += 0.1f)
            {
                yield return new WaitForSeconds(WaitTime);
                // Dividing by 10 keeps each blend amount between 0 and about 0.1, so colors drift
                // toward the target instead of jumping.
                UpdateColors(RandColor, i / 10);
            }
            CorActive = false;
        }
    }
}
