using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The tests share the engine's static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player would: frames of 1/30 s, taps at what a camera shows.
/// </summary>
static class Play
{
    public static StringWriter Output;

    public static GlobalData Start(string scene, int speed = 1)
    {
        GlobalData.DestoryInstance();
        Scenes.Register();
        Application.quitRequested = false;
        Output = new StringWriter();
        Console.SetOut(Output);
        GlobalData.GetInstance().mMySpeed = speed;
        Host.Start(scene);
        return GlobalData.GetInstance();
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 30f); i > 0; i--) Host.Frame(1f / 30f);
    }

    // Frames until the condition holds, at most the given seconds.
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = (int)Math.Round(seconds * 30f); i > 0 && !condition(); i--) Host.Frame(1f / 30f);
        return condition();
    }

    // Down for a frame, up the next, then a frame for what the release set off.
    public static void Tap(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        Input.SetMouse(0, true, p.x, p.y);
        Host.Frame(1f / 30f);
        Input.SetMouse(0, false, p.x, p.y);
        Host.Frame(1f / 30f);
        Host.Frame(1f / 30f);
    }

    public static GameObject[] All(string name)
    {
        return Host.Objects.Where(o => o.name == name).ToArray();
    }

    public static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    // From the scene's start: the intro, when there is one, tapped away, then Ready, Go and the spawn.
    public static void ToPlay()
    {
        Tap(new Vector3(360f, -300f, 0f));
        Until(() => All("UI_Go(Clone)").Length > 0, 5f);
        Wait(0.1f);
    }

    public static CatchMosquito[] Mosquitoes()
    {
        return Host.Objects.Select(o => o.GetComponent<CatchMosquito>()).Where(m => m != null && m.Life).ToArray();
    }

    public static void CatchAll()
    {
        foreach (CatchMosquito mos in Mosquitoes()) Tap(mos.transform.position);
        foreach (GameObject boss in All("BossMosquito(Clone)"))
            while (boss.GetComponent<BossCatchMosquito>().MosquitoHpNum > 0) Tap(boss.transform.position);
    }
}
