using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a level through the start program and plays it frame by frame.
public class GameTests
{
	readonly StringWriter log = new();
	readonly Shoot shoot;
	readonly GameObject gun;

	public GameTests()
	{
		// Debug.Log and print both write to the console, so sending it to log lets Logged count
		// the scripts' messages.
		Console.SetOut(log);
		// PlayerPrefs and touchCount are statics that survive Level.Load and earlier tests, so
		// each test zeroes them itself.
		PlayerPrefs.DeleteAll();
		Input.touchCount = 0;
		shoot = Level.Load("Level1");
		gun = GameObject.Find("Gun");
	}

	static void Frame(string press = "", float seconds = Level.FrameTime)
	{
		// With no argument this presses the empty string, which no Input query asks for; any press
		// lasts only this frame, because RunFrame clears Input at its end.
		Input.Press(press);
		Engine.RunFrame(seconds);
	}

	/// <summary>
	/// Counts lines, not occurrences, so a message logged twice gives 2 and a line holding the text
	/// twice gives 1.
	/// </summary>
	int Logged(string text) => log.ToString().Split('\n').Count(line => line.Contains(text));

	// A mark on the backdrop, whose surface faces the camera.
	static void AssertTurnedToSurface(string mark) =>
		Assert.True(Vector3.Dot(GameObject.Find(mark).transform.rotation * Vector3.up, Vector3.forward) < -0.99f);

	[Fact]
	public void LevelStartResetsAndFreesTheMouseLater()
	{
		(Time.timeScale, Shoot.isWalk, Shoot.adfalse) = (0, true, false);
		Frame();
		Assert.Equal((1f, false, true, "Idle"), (Time.timeScale, Shoot.isWalk, Shoot.adfalse, gun.GetComponent<Animation>().lastPlayed));
		var look = GameObject.Find("Player").GetComponent<MouseLook>();
		// Level.Run(0.46f) runs 23 frames from t 0.01 to 0.45. Counted after the first 0.02 s
		// frame, this brackets the switch between 0.48 and 0.54 s of play time.
		Level.Run(0.46f);
		Assert.True(look.enabled);
		Level.Run(0.06f);
		Assert.False(look.enabled);
	}

	[Fact]
	public void RifleShotMarksTheHitAndReloadsAtMostOnceEveryTwoSeconds()
	{
		// 101 frames of 0.02 s, so the level has played 2.02 s before the first shot.
		Level.Run(2.02f);
		Level.Aim(shoot, new Vector3(0, 3, 10));
		Frame("F", 0.01f); // too short for a fixed step
		Assert.Equal(("fire", true, 1), (shoot.audio.lastClip.name, shoot.muzleflash.activeSelf, Logged("We hit Backdrop")));
		AssertTurnedToSurface("Bullet hole(Clone)");
		AssertTurnedToSurface("Material effect(Clone)");
		Level.Run(0.22f);
		Assert.False(shoot.muzleflash.activeSelf);
		Level.Run(0.3f);
		Assert.Equal(("reload", "Bolt"), (shoot.audio.lastClip.name, gun.GetComponent<Animation>().lastPlayed));
		Frame("F");
		Assert.Equal("reload", shoot.audio.lastClip.name);
		// Straight up from the origin the ray passes 100 units from the backdrop's centre, beyond
		// its radius of 80, and misses every duck, so nothing is hit.
		Level.Aim(shoot, new Vector3(0, 100, 0));
		Level.Run(1.5f);
		shoot.Shootbtn();
		Assert.Equal(("fire", 1), (shoot.audio.lastClip.name, Logged("We hit")));
	}

	[Fact]
	public void DuckHitCountsAndStopsThatDuckASecondLater()
	{
		Level.Run(2.02f);
		var duck = GameObject.Find("Duck7").GetComponent<hoMove>();
		// Aims at the duck's current position, since it drifts each frame.
		Level.Aim(shoot, duck.transform.position);
		shoot.Shootbtn();
		Assert.Equal((1f, true), (shoot.count, GameObject.Find("Explosion(Clone)") != null));
		// Brackets the stop between 0.96 and 1.02 s after the shot.
		Level.Run(0.96f);
		Assert.False(duck.stopped);
		Level.Run(0.06f);
		Assert.Equal((true, 1), (duck.stopped, Logged("duck 7 is  Stop")));
	}

	[Fact]
	public void ScoreReadsHitsOverEnemiesToKill()
	{
		shoot.count = 3;
		Frame();
		Assert.Equal("3/10", shoot.countText.text);
	}

	[Fact]
	public void LevelCompletesOnceAndUnlocksTheNext()
	{
		Frame();
		shoot.count = 10;
		// Counting the first frame's 0.02 s, the panel must appear between 1.50 and 1.56 s of play
		// time.
		Level.Run(1.48f);
		Assert.False(shoot.levelComplete.activeSelf);
		Level.Run(0.06f);
		Assert.Equal((true, false, false, 0f, 1), (shoot.levelComplete.activeSelf, shoot.pausebtn.activeSelf,
			shoot.scoreimage.activeSelf, Time.timeScale, PlayerPrefs.GetInt("Level2")));
		// At timeScale 0 RunFrame adds no time, so no timer would fall due; this restores it so
		// the later steps can happen.
		Time.timeScale = 1;
		Level.Run(2);
		Assert.Equal((1f, 1, 1), (Time.timeScale, Logged("interstitial"), Logged("banner at bottom")));
	}

	[Fact]
	public void Level10UnlocksNothing()
	{
		// Level10's next level is Level11; Enumerable.Range(1, 11) checks Level1 through Level11.
		Level.Load("Level10").count = 10;
		Level.Run(2);
		Assert.All(Enumerable.Range(1, 11), i => Assert.Equal(0, PlayerPrefs.GetInt("Level" + i)));
	}

	[Fact]
	public void OldRifleMarksOnlyWhatItHits()
	{
		var sound = gun.GetComponent<AudioSource>();
		Level.Aim(shoot, new Vector3(0, 100, 0));
		Frame("Fire1");
		Assert.Null(sound.lastClip);
		Level.Aim(shoot, new Vector3(0, 3, 10));
		Frame("Fire1");
		// Single throws unless exactly one of the three bullet hole objects was cloned.
		AssertTurnedToSurface("ABC".Select(x => $"Bullet hole {x}(Clone)").Single(x => GameObject.Find(x) != null));
		var bolt = gun.GetComponent<Animation>();
		Assert.Equal(("gun", true, "Bolt", PlayMode.StopAll),
			(sound.lastClip.name, gun.GetComponent<BulletHole>().Muzzleflash.activeSelf, bolt.lastPlayed, bolt.lastMode));
		Level.Run(1.02f);
		Assert.Equal(1, Logged("Reload Time"));
	}

	[Fact]
	public void ScopeZoomsOnRightClickOrButtonButNotUnderAFinger()
	{
		var zoom = shoot.GetComponent<ZoomCamera>();
		Frame("mouse1");
		Level.Run(1);
		// The field of view moves gradually, so it is rounded; after a second of frames it has
		// reached 25.
		Assert.Equal((25d, false, true), (Math.Round(shoot.camera.fieldOfView), zoom.gun.activeSelf, zoom.zoompannel.activeSelf));
		zoom.Zoom();
		Level.Run(1);
		Assert.Equal((60d, true, false), (Math.Round(shoot.camera.fieldOfView), zoom.gun.activeSelf, zoom.zoompannel.activeSelf));
		Input.touchCount = 1;
		Frame("mouse1");
		// With a finger down the right click no longer zooms.
		Assert.False(zoom.IsZoomed);
	}

	[Fact]
	public void CrosshairDrawnJustUpAndLeftOfCentre()
	{
		Frame();
		Assert.Equal((914d, 478d, "aim"), (Math.Round(GUI.lastRect.x), Math.Round(GUI.lastRect.y), GUI.lastImage.name));
	}
}
