// The start program's level: the objects a level scene holds, with the scripts attached and their
// fields set. No scene file is read; missing art is a named blank object.
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	public const float FrameTime = 0.02f;

	// Builds the level and hands back its rifle controller, on the main camera.
	public static Shoot Load(string levelName)
	{
		Engine.Reset();
		Application.loadedLevelName = levelName;
		new GameObject("Player").AddComponent<MouseLook>();

		var gun = new GameObject("Gun");
		gun.AddComponent<Animation>();
		gun.AddComponent<AudioSource>();
		var oldRifle = gun.AddComponent<BulletHole>();
		oldRifle.gunSnd = new AudioClip { name = "gun" };
		oldRifle.Muzzleflash = Hidden("Gun muzzle flash");
		oldRifle.bulletTex = new[] { Hidden("Bullet hole A"), Hidden("Bullet hole B"), Hidden("Bullet hole C") };

		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		var zoomCamera = camera.AddComponent<ZoomCamera>();
		zoomCamera.gun = new GameObject("Rifle model");
		zoomCamera.zoompannel = Hidden("Scope panel");
		camera.AddComponent<CrossHair>().aim = new Texture2D { name = "aim" };

		var shoot = camera.AddComponent<Shoot>();
		shoot.fireSound = new AudioClip { name = "fire" };
		shoot.reload = new AudioClip { name = "reload" };
		shoot.muzleflash = Hidden("Muzzle flash");
		shoot.bulletHole = Hidden("Bullet hole");
		shoot.materials = Hidden("Material effect");
		shoot.explosion = Hidden("Explosion");
		shoot.levelComplete = Hidden("Level complete panel");
		shoot.pausebtn = new GameObject("Pause button");
		shoot.scoreimage = new GameObject("Score image");
		shoot.countText = new GameObject("Count").AddComponent<Text>();
		shoot.enemyToKill = shoot.checkCount = 10;

		// A row of ducks 10 units ahead, 2 apart, drifting slowly to the right.
		for (int i = 1; i <= 10; i++)
		{
			var duck = new GameObject("Duck" + i) { tag = "Duck" + i };
			duck.transform.position = new Vector3(2 * i - 11, 0, 10);
			duck.AddComponent<Collider>();
			duck.AddComponent<hoMove>().speed = 0.1f;
			typeof(Shoot).GetField("duck" + i).SetValue(shoot, duck);
		}

		// A wide backdrop behind the ducks: its near side stands 20 units ahead.
		var backdrop = new GameObject("Backdrop");
		backdrop.transform.position = new Vector3(0, 0, 100);
		backdrop.AddComponent<Collider>().radius = 80;
		return shoot;
	}

	// A prefab, or a panel that starts hidden.
	static GameObject Hidden(string name)
	{
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	// Turns the camera and the gun toward a point.
	public static void Aim(Shoot shoot, Vector3 point) =>
		shoot.transform.rotation = GameObject.Find("Gun").transform.rotation =
			Quaternion.FromToRotation(Vector3.forward, point - shoot.transform.position);

	public static void Run(float seconds)
	{
		for (float t = FrameTime / 2; t < seconds; t += FrameTime)
			Engine.RunFrame(FrameTime);
	}
}
