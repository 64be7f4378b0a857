using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game as the engine would: `dotnet run --project example -- SCENE` (Logo when none)
/// builds the scene and runs frames of 1/30 s, reading a command a line from standard input:
/// `tap X Y` (left button down at screen pixel X,Y, origin bottom left, for a frame, up the next,
/// then a frame for what the release set off),
/// `back` (Escape for a frame) or `wait S` (S seconds of frames). After each it prints the screen.
/// </summary>
public static class Program
{
    const float FRAME = 1f / 30f;

    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Start(args.Length > 0 ? args[0] : "Logo");
        Print();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 3 && words[0] == "tap")
            {
                float x = Number(words[1]), y = Number(words[2]);
                Input.SetMouse(0, true, x, y);
                Host.Frame(FRAME);
                Input.SetMouse(0, false, x, y);
                Host.Frame(FRAME);
                Host.Frame(FRAME);
            }
            else if (words.Length == 1 && words[0] == "back")
            {
                Input.SetKeyDown(KeyCode.Escape);
                Host.Frame(FRAME);
            }
            else if (words.Length == 2 && words[0] == "wait")
            {
                for (int i = (int)Math.Round(Number(words[1]) / FRAME); i > 0 && !Application.quitRequested; i--)
                    Host.Frame(FRAME);
            }
            else
            {
                Console.WriteLine("commands: tap X Y | back | wait S");
                continue;
            }
            Print();
        }
        if (Application.quitRequested) Console.WriteLine("The game quit.");
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // The scene's name, then each active object with an enabled renderer that a camera sees, where
    // that camera shows it, and its text, bar value or alpha.
    static void Print()
    {
        Console.WriteLine("== " + Host.SceneName);
        foreach (GameObject o in Host.Objects)
        {
            Renderer r = o.GetComponent<Renderer>();
            if (r == null || !r.enabled) continue;
            Camera cam = Array.Find(Camera.allCameras, c => Sees(c, o.transform.position));
            if (cam == null) continue;
            Vector3 p = cam.WorldToScreenPoint(o.transform.position);
            string line = "  " + o.name + " " + Math.Round(p.x) + "," + Math.Round(p.y);
            if (o.GetComponent<SpriteText>() is SpriteText text) line += " \"" + text.Text + "\"";
            if (o.GetComponent<UIProgressBar>() is UIProgressBar bar) line += " value " + bar.Value.ToString("0.00", CultureInfo.InvariantCulture);
            if (r is SpriteRenderer sprite) line += Alpha(sprite.color);
            if (o.GetComponent<Sprite>() is Sprite fading && fading.Color.a < 1f) line += Alpha(fading.Color);
            Console.WriteLine(line);
        }
    }

    static string Alpha(Color color)
    {
        return " alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static bool Sees(Camera cam, Vector3 position)
    {
        Vector3 p = cam.WorldToScreenPoint(position);
        return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
    }
}
