// The start program: does the engine's part for one level. Loads it, then plays frames from
// commands read one a line (see README), printing the state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Invariant culture makes float.Parse accept "0.5" and the status print "0.02" with a dot
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var shoot = Level.Load(args.Length > 0 ? args[0] : "Level1");
		// One frame before the first status, so each behaviour's Start has run and what it sets
		// shows.
		Engine.RunFrame(Level.FrameTime);
		Console.WriteLine(Status(shoot));
		for (string line; (line = Console.ReadLine()) != null;)
			Console.WriteLine(Play(shoot, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Status(shoot) : "not a command: " + line);
	}

	static bool Play(Shoot shoot, string[] words)
	{
		// A blank line splits to no words, so FirstOrDefault gives null and it falls to default as
		// not a command.
		switch (words.FirstOrDefault())
		{
			// An aim at a name that is no active object, or a malformed aim, falls through to the
			// next aim case and then to default.
			case "aim" when words.Length == 2 && GameObject.Find(words[1]) != null:
				Level.Aim(shoot, GameObject.Find(words[1]).transform.position);
				return true;
			case "aim" when words.Length == 4 && words.Skip(1).All(w => float.TryParse(w, out _)):
				Level.Aim(shoot, new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])));
				return true;
			case "touch" when words.Length == 2 && int.TryParse(words[1], out var fingers):
				Input.touchCount = fingers;
				return true;
			case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
				Level.Run(seconds);
				return true;
			case "f": Input.Press("F"); break;
			case "fire1": Input.Press("Fire1"); break;
			case "rmb": Input.Press("mouse1"); break;
			case "shoot": shoot.Shootbtn(); break;
			case "zoom": shoot.GetComponent<ZoomCamera>().Zoom(); break;
			default: return false;
		}
		// Presses last this single frame: RunFrame clears Input when it ends. The aim, touch and
		// wait cases return before this and add no frame.
		Engine.RunFrame(Level.FrameTime);
		return true;
	}

	static string Status(Shoot shoot)
	{
		var oldRifle = GameObject.Find("Gun").GetComponent<BulletHole>();
		var zoom = shoot.GetComponent<ZoomCamera>();
		var shown = new[] { zoom.gun, zoom.zoompannel, shoot.muzleflash, oldRifle.Muzzleflash,
			shoot.levelComplete, shoot.pausebtn, shoot.scoreimage }.Where(g => g.activeSelf).Select(g => g.name);
		var clones = GameObject.scene.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(g => $"{g.Count()} {g.Key}");
		var stopped = GameObject.scene.Where(g => g.GetComponent<hoMove>()?.stopped == true).Select(g => g.name);
		// Replace drops every "Level", so "Level1" gives Level2 and "Level10" gives Level11; a
		// name without a number after it gives Level1.
		var next = "Level" + (int.TryParse(Application.loadedLevelName.Replace("Level", ""), out var n) ? n + 1 : 1);
		// lastRect holds the last GUI.Label drawn, in this frame or an earlier one.
		var aim = GUI.lastRect;
		return $"[t={Time.time:0.00}] count {shoot.countText.text} | fov {shoot.camera.fieldOfView:0.0} | sound camera " +
			$"{shoot.audio.lastClip?.name ?? "-"}, Gun {oldRifle.audio.lastClip?.name ?? "-"} | Gun plays {oldRifle.animation.lastPlayed}" +
			$" | shown: {string.Join(", ", shown)} | clones: {string.Join(", ", clones)} | stopped: {string.Join(", ", stopped)}" +
			$" | crosshair {aim.x:0},{aim.y:0} {aim.width}x{aim.height} | timeScale {Time.timeScale} | {next} {PlayerPrefs.GetInt(next)}";
	}
}
