// Stand-ins for the outside plug-ins the game calls (not their code): the on-screen joystick,
// the minimap, the ad service and the phone's share sheet.
using System;
using UnityEngine;

namespace CnControls
{
    /// <summary>The on-screen stick; the host sets Horizontal and Vertical.</summary>
    public class SimpleJoystick : MonoBehaviour
    {
        public float Horizontal, Vertical;

        public void ResetVal()
        {
            Horizontal = 0;
            Vertical = 0;
        }
    }
}

/// <summary>An object's icon on the minimap.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public bool iconShown = true;

    public void HideItem() => iconShown = false;
}

/// <summary>The ad service: showing an ad only says so.</summary>
public class AdsPlugin
{
    public static AdsPlugin Instance { get; } = new AdsPlugin();

    public void ShowAd() => Console.WriteLine("[ad shown]");
}

/// <summary>The phone's share sheet: sharing only says what is shared.</summary>
public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => Console.WriteLine("[share] " + title + " " + url);
}
