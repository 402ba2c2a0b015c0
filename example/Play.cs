using System;
using UnityEngine;

/// <summary>Scripted input, frame by frame, for the example and the tests.</summary>
public static class Play
{
    /// <summary>Called after each frame; the example prints what happened.</summary>
    public static Action watch;

    /// <summary>The first component of that type in the scene, on an active object or not.</summary>
    public static T Find<T>() where T : Component
    {
        foreach (GameObject o in Host.Objects)
        {
            T found = o.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }

    public static void Step()
    {
        Host.Frame();
        watch?.Invoke();
    }

    public static void Run(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / Host.frameTime); frame > 0; frame--) Step();
    }

    public static void Click()
    {
        Host.mouseDown = true;
        Step();
        Host.mouseDown = false;
        Step();
    }

    public static void Tap(KeyCode key)
    {
        Host.keysDown.Add(key);
        Step();
        Host.keysDown.Remove(key);
        Step();
    }

    /// <summary>Aims at the target and holds the button until the dash reaches length units, releases,
    /// then lets the dash run.</summary>
    public static void Dash(Vector2 target, float length)
    {
        PlayerController player = PlayerController.PlayerControllerInstance;
        Host.mouseWorld = target;
        Host.mouseDown = true;
        Run((length - player.minChargeDistance) / player.maxChargeDistance * player.maxChargeTime);
        Host.mouseDown = false;
        Step();
        for (int frame = 0; frame < 120 && player.isSlash; frame++) Step();
    }
}
