// The start program: does the engine's part for one level. Loads it, then plays frames of
// Level.FrameTime seconds from commands read one a line (see README), printing the state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var level = Level.Load(args.Length > 0 ? args[0] : "Level1");
        Engine.RunFrame(Level.FrameTime);
        Console.WriteLine(Status(level));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (!Play(level, words))
            {
                Console.WriteLine("not a command: " + line);
                continue;
            }
            Console.WriteLine(Status(level));
        }
    }

    static bool Play(Level level, string[] words)
    {
        switch (words[0])
        {
            case "aim" when words.Length == 2:
                var target = GameObject.Find(words[1]);
                if (target == null)
                    return false;
                level.Aim(target.transform.position);
                return true;
            case "aim" when words.Length == 4 && words.Skip(1).All(w => float.TryParse(w, out _)):
                level.Aim(new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])));
                return true;
            case "f":
                Input.Press("F");
                break;
            case "fire1":
                Input.Press("Fire1");
                break;
            case "rmb":
                Input.Press("mouse1");
                break;
            case "shoot":
                level.shoot.Shootbtn();
                break;
            case "zoom":
                level.zoomCamera.Zoom();
                break;
            case "touch" when words.Length == 2 && int.TryParse(words[1], out var fingers):
                Input.touchCount = fingers;
                return true;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
                Level.Run(seconds);
                return true;
            default:
                return false;
        }
        Engine.RunFrame(Level.FrameTime);
        return true;
    }

    static string Status(Level level)
    {
        var shown = new[] { level.rifle, level.scopePanel, level.muzzleFlash, level.gunFlash, level.completePanel, level.pauseButton, level.scoreImage }
            .Where(g => g.activeSelf).Select(g => g.name);
        var clones = GameObject.scene.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(g => $"{g.Count()} {g.Key}");
        var stopped = level.ducks.Where(d => d.GetComponent<hoMove>().stopped).Select(d => d.name);
        var rect = GUI.lastRect;
        return $"[t={Time.time:0.00}] count {level.shoot.countText.text} | fov {level.camera.GetComponent<Camera>().fieldOfView:0.0}" +
            $" | sound camera {level.camera.GetComponent<AudioSource>().lastClip?.name ?? "-"}, Gun {level.gun.GetComponent<AudioSource>().lastClip?.name ?? "-"}" +
            $" | Gun plays {level.gun.GetComponent<Animation>().lastPlayed ?? "-"} | shown: {string.Join(", ", shown)}" +
            $" | clones: {string.Join(", ", clones)} | stopped: {string.Join(", ", stopped)}" +
            $" | crosshair ({rect.x:0}, {rect.y:0}, {rect.width:0}, {rect.height:0}) | timeScale {Time.timeScale}" +
            $" | {NextLevel()} {PlayerPrefs.GetInt(NextLevel())}";
    }

    // The key that completing this level unlocks.
    static string NextLevel() => 
        "Level" + (int.TryParse(Application.loadedLevelName.Replace("Level", ""), out var n) ? n + 1 : 1);
}
