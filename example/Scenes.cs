// The host's scenes by level index, each inspector field the scripts read set; art and sounds are blank placeholders with a name.
using UnityEngine;

public static class Scenes {
	public static void boot() {
		camera();
		make("AdvertMaster", null, 0, 0, 0).AddComponent<AdvertMaster>();
	}

	public static void menu() {
		camera();
		black("BlackScreen", -5, new Color(0, 0, 0, 1));
		MenuHolder holder = make("MenuHolder", null, 0, 0, 0).AddComponent<MenuHolder>();
		holder.speed = 30;
		// Holder targets per page: at x -36 the options page, placed at local 36, sits at world 0,
		// and at 36 the character page does; the camera sees about 17.8 units either side (10 ×
		// 1920 / 1080), so the other pages are out of view.
		holder.menupostions = new Vector3[] { Vector3.zero, new Vector3(-36, 0, 0), new Vector3(36, 0, 0) };
		GameObject main = make("MainPage", holder.gameObject, 0, 0, 0);
		GameObject options = make("OptionsPage", holder.gameObject, 36, 0, 0);
		GameObject chars = make("CharacterPage", holder.gameObject, -36, 0, 0);
		menuButton("Play", main, 3, 0);
		menuButton("Options", main, 0, 1);
		menuButton("Quit", main, -3, -1);
		menuButton("OptionsBack", options, -6, 2);
		make("OptionsGlobs", options, 0, 0, 0).AddComponent<OptionsGlobs>();
		for (int i = 2; i <= 4; i++) {
			// Posters sit at x -8, 0 and 8, and each one's Levelnum is the level index Start is
			// expected to load, as the start test checks with Poster4 and level 4.
			GameObject poster = button("Poster" + i, chars, (i - 3) * 8, 3, 0);
			poster.tag = "charPosters";
			CharSelectScript select = poster.AddComponent<CharSelectScript>();
			select.Levelnum = i;
			select.onText = art<Texture2D>("poster" + i + "On");
			select.offText = art<Texture2D>("poster" + i + "Off");
			select.mySound = art<AudioClip>("select");
		}
		GameObject start = button("Start", chars, 0, -3, 0);
		start.renderer.material.color = new Color(1, 1, 1, 0.5f);
		StartButton startButton = start.AddComponent<StartButton>();
		startButton.touchText = art<Texture>("startTouched");
		startButton.normText = art<Texture>("start");
		startButton.mySound = art<AudioClip>("start");
		startButton.myLabel = label("StartLabel", start, 0, 0, -0.5f, "Start");
		menuButton("CharBack", chars, -7, 2);
	}

	// One character's level: piercing 0 shoots normal shots, else spread when spreadAngle is above 0, else rifle.
	public static void level(int piercing, float spreadAngle) {
		camera();
		BlackScreen screen = black("BlackScreen", -5, new Color(0, 0, 0, 1));
		screen.startReady = true;
		screen.readyText = label("Ready", null, 0, 0, -6, "Ready?").gameObject;
		screen.readyText.SetActive(false);
		// At z -4 the red screen lies behind the black one at -5, seen from the camera at -10; it
		// stays inactive until a run is lost.
		BlackScreen red = black("RedScreen", -4, Color.red);
		red.isNotMain = true;
		red.gameObject.SetActive(false);
		GameObject music = make("Music", null, 0, 0, 0);
		music.AddComponent<AudioSource>().clip = art<AudioClip>("music");
		music.AddComponent<SwitchMusic>().lostSound = art<AudioClip>("lost");
		// Ground spans x -40 to 40 with its top at y -7, so a bandito, whose controller is 2 high
		// whatever its scale, stands with its centre at -6.
		box("Ground", 0, -8, 80, 2);
		// Each ledge is 9 wide with its top at 1.5, so the right one spans 17.5 to 26.5; a bandito
		// of radius 0.5 stays supported while its x is above 17.
		box("LedgeLeft", -22, 1, 9, 1);
		box("LedgeRight", 22, 1, 9, 1);

		GameObject player = sprite("Player", null, 1, -5, 0);
		player.transform.localScale = new Vector3(4, 4, 4);
		player.AddComponent<AudioSource>();
		// A 4 by 4 trigger from x -1 to 3 and y -7 to -3, so a bandito's Move sends OnTriggerEnter
		// to the player's scripts when it first overlaps.
		player.AddComponent<BoxCollider>().isTrigger = true;
		PlayerShoot shoot = player.AddComponent<PlayerShoot>();
		shoot.piercing = piercing;
		shoot.spreadAngle = spreadAngle;
		shoot.shootFrames = frames("shoot", 3);
		shoot.armFramesFront = frames("frontArm", 3);
		shoot.armFramesBack = frames("backArm", 3);
		shoot.myFPS = 12;
		shoot.shouldAnimateArms = true;
		// The crosshair starts 5 units left of the arm pivot (1.545609 - 5 = -3.454391), the
		// distance the aim test expects it to keep from the pivot.
		shoot.armHolder = make("ArmHolder", null, 1.545609f, -5.5f, 0);
		shoot.frontArm = sprite("FrontArm", shoot.armHolder, 0, 0, -0.1f);
		shoot.backArm = sprite("BackArm", shoot.armHolder, 0, 0, 0.1f);
		shoot.crossHair = sprite("CrossHair", null, -3.454391f, -5.5f, 0);
		shoot.Score = label("Score", null, 0, 9, 0, "0");
		// Parked at y 25, above the view's top at 10; the losing test expects it at y 1
		// afterwards.
		shoot.lostScreen = make("LostScreen", null, 0, 25, 0);
		shoot.finalScore = label("FinalScore", shoot.lostScreen, 0, 3, -1, "0");
		lostButton("Menu", shoot.lostScreen, -4, 0);
		lostButton("Retry", shoot.lostScreen, 4, 1);
		shoot.lostScreen.SetActive(false);
		shoot.MaxShots = 3;
		shoot.mybulletType = prefab(sprite("BulletIcon", null, 0, 0, 0));
		shoot.resetTime = 1;
		shoot.myDiedSound = art<AudioClip>("died");
		shoot.myRedScreen = red.gameObject;

		// The spawner clones this template; its controller keeps the default half size (0.5, 1,
		// 0.5), as the scale of 2 does not touch it.
		GameObject bandito = prefab(sprite("Bandito", null, 0, 0, 0));
		bandito.tag = "bandito";
		bandito.transform.localScale = new Vector3(2, 2, 1);
		bandito.AddComponent<CharacterController>();
		BanditoMovement move = bandito.AddComponent<BanditoMovement>();
		move.walkFrames = frames("walk", 2);
		move.jumpFrames = frames("jump", 2);
		move.anim_Fps = 8;
		EnemySpawner spawner = make("EnemySpawner", null, 0, 0, 0).AddComponent<EnemySpawner>();
		spawner.enemyPref = bandito;
		spawner.waitForNew = 2;
		// Ground sides at y -6 and ledge ends at 2.5, that is the ledge top 1.5 plus the
		// controller's half height 1.
		spawner.holdPos = new Vector3[] { new Vector3(-19, -6, 0), new Vector3(19, -6, 0), new Vector3(-19, 2.5f, 0), new Vector3(19, 2.5f, 0) };

		GameObject controls = make("Controls", null, 0, 0, 0);
		controls.AddComponent<AudioSource>();
		TouchController touch = controls.AddComponent<TouchController>();
		touch.myHolder = make("AimPoint", null, -14, -6, 0);
		touch.controlPad = sprite("Knob", null, -13, -6, 0);
		touch.controllerPadding = 1.5f;
		touch.crossHair = shoot.crossHair;
		touch.myButtonShoot = sprite("ShootButton", null, 14, -6, -2);
		touch.myButtonShoot.transform.localScale = new Vector3(3, 3, 1);
		touch.myButtonShoot.AddComponent<BoxCollider>();
		touch.myButtonshootcolor = sprite("ShootColor", touch.myButtonShoot, 0, 0, -0.1f);
		// The template leaves the scene before its parts are added; the order is harmless since
		// prefab only changes scene membership.
		touch.LineObj = prefab(new GameObject("Laser"));
		touch.LineObj.AddComponent<LineRenderer>();
		touch.LineObj.AddComponent<LineBehavior>();
		touch.PartObj = prefab(sprite("Hit", null, 0, 0, 0));
		touch.playerObj = player;
		touch.armHolderObj = shoot.armHolder;
		touch.myShotSound = art<AudioClip>("shot");
		touch.enemySound = make("EnemySound", null, 0, 0, 0);
		touch.enemySound.AddComponent<AudioSource>().clip = art<AudioClip>("banditoHit");
	}

	static void camera() {
		// At z -10 with half height 10, one world unit is 54 pixels on the 1080-high screen, so a
		// button at y 3 is clicked at pixel y 540 + 3 × 54 = 702.
		make("Camera", null, 0, 0, -10).AddComponent<Camera>().orthographicSize = 10;
	}

	static GameObject make(string name, GameObject parent, float x, float y, float z) {
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject sprite(string name, GameObject parent, float x, float y, float z) {
		GameObject o = make(name, parent, x, y, z);
		// The material carries the colour and texture scripts change, and show lists only rendered
		// objects.
		o.AddComponent<MeshRenderer>();
		return o;
	}

	static TextMesh label(string name, GameObject parent, float x, float y, float z, string text) {
		TextMesh t = sprite(name, parent, x, y, z).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static void box(string name, float x, float y, float width, float height) {
		GameObject o = make(name, null, x, y, 0);
		o.transform.localScale = new Vector3(width, height, 1);
		o.AddComponent<BoxCollider>();
	}

	static GameObject button(string name, GameObject parent, float x, float y, float z) {
		GameObject o = sprite(name, parent, x, y, z);
		o.transform.localScale = new Vector3(4, 1.5f, 1);
		o.AddComponent<BoxCollider>();
		o.AddComponent<AudioSource>();
		return o;
	}

	static void menuButton(string name, GameObject page, float y, int whichMenu) {
		MenuButtons b = button(name, page, 0, y, 0).AddComponent<MenuButtons>();
		b.whichMenu = whichMenu;
		b.touchText = art<Texture>(name + "Touched");
		b.normText = art<Texture>(name);
		b.mySound = art<AudioClip>("click");
	}

	static void lostButton(string name, GameObject lostScreen, float x, int whichMenu) {
		LostMenuButton b = button(name, lostScreen, x, -2, -1).AddComponent<LostMenuButton>();
		b.whichMenu = whichMenu;
		b.touchText = art<Texture>(name + "Touched");
		b.normText = art<Texture>(name);
		b.mySound = art<AudioClip>("click");
	}

	static BlackScreen black(string name, float z, Color color) {
		GameObject o = sprite(name, null, 0, 0, z);
		o.renderer.material.color = color;
		o.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0);
		return o.AddComponent<BlackScreen>();
	}

	// A prefab is kept out of the scene and only instantiated.
	static GameObject prefab(GameObject o) {
		// Outside the scene list an object gets no Awake, Start or Update, has no collider for
		// rays and is not shown.
		GameObject.scene.Remove(o);
		return o;
	}

	static T art<T>(string name) where T : Object, new() {
		// Art and sound are bare named objects; tests and show compare only these names, such as
		// poster2On or walk1.
		return new T { name = name };
	}

	static Texture[] frames(string name, int count) {
		Texture[] all = new Texture[count];
		for (int i = 0; i < count; i++) all[i] = art<Texture>(name + i);
		return all;
	}
}
