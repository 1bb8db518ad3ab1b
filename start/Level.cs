// The start program's level: builds the objects a level scene holds, with the scripts attached and
// their fields set. No scene file is read; missing art is a named blank object.
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    public const float FrameTime = 0.02f;

    public GameObject player, gun, camera, rifle, scopePanel, muzzleFlash, gunFlash, completePanel, pauseButton, scoreImage;
    public GameObject[] ducks = new GameObject[10];
    public Shoot shoot;
    public ZoomCamera zoomCamera;

    public static Level Load(string levelName)
    {
        Engine.Reset();
        Application.loadedLevelName = levelName;
        var level = new Level();

        level.player = new GameObject("Player");
        level.player.AddComponent<MouseLook>();

        level.gunFlash = Hidden("Gun muzzle flash");
        level.gun = new GameObject("Gun");
        level.gun.AddComponent<Animation>();
        level.gun.AddComponent<AudioSource>();
        var oldRifle = level.gun.AddComponent<BulletHole>();
        oldRifle.gunSnd = new AudioClip { name = "gun" };
        oldRifle.Muzzleflash = level.gunFlash;
        oldRifle.bulletTex = new[] { Hidden("Bullet hole A"), Hidden("Bullet hole B"), Hidden("Bullet hole C") };

        level.rifle = new GameObject("Rifle model");
        level.scopePanel = Hidden("Scope panel");
        level.muzzleFlash = Hidden("Muzzle flash");
        level.completePanel = Hidden("Level complete panel");
        level.pauseButton = new GameObject("Pause button");
        level.scoreImage = new GameObject("Score image");

        level.camera = new GameObject("Main Camera");
        level.camera.AddComponent<Camera>();
        level.camera.AddComponent<AudioSource>();
        level.zoomCamera = level.camera.AddComponent<ZoomCamera>();
        level.zoomCamera.gun = level.rifle;
        level.zoomCamera.zoompannel = level.scopePanel;
        level.camera.AddComponent<CrossHair>().aim = new Texture2D { name = "aim" };

        var shoot = level.shoot = level.camera.AddComponent<Shoot>();
        shoot.fireSound = new AudioClip { name = "fire" };
        shoot.reload = new AudioClip { name = "reload" };
        shoot.muzleflash = level.muzzleFlash;
        shoot.bulletHole = Hidden("Bullet hole");
        shoot.materials = Hidden("Material effect");
        shoot.explosion = Hidden("Explosion");
        shoot.levelComplete = level.completePanel;
        shoot.pausebtn = level.pauseButton;
        shoot.scoreimage = level.scoreImage;
        shoot.countText = new GameObject("Count").AddComponent<Text>();
        shoot.enemyToKill = 10;
        shoot.checkCount = 10;

        // A row of ducks 10 units ahead, 2 apart, drifting slowly to the right.
        for (int i = 0; i < 10; i++)
        {
            var duck = level.ducks[i] = new GameObject("Duck" + (i + 1)) { tag = "Duck" + (i + 1) };
            duck.transform.position = new Vector3(-9 + 2 * i, 0, 10);
            duck.AddComponent<Collider>();
            duck.AddComponent<hoMove>().speed = 0.1f;
            typeof(Shoot).GetField("duck" + (i + 1)).SetValue(shoot, duck);
        }

        // A wide backdrop behind the ducks: its near side stands 20 units ahead.
        var backdrop = new GameObject("Backdrop");
        backdrop.transform.position = new Vector3(0, 0, 100);
        backdrop.AddComponent<Collider>().radius = 80;
        return level;
    }

    // A prefab or a panel that starts hidden.
    static GameObject Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    // Turns the camera and the gun toward a point.
    public void Aim(Vector3 point)
    {
        camera.transform.rotation = gun.transform.rotation =
            Quaternion.FromToRotation(Vector3.forward, point - camera.transform.position);
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime)
            Engine.RunFrame(FrameTime);
    }
}
