// The scene that the Unity scene file and its inspector would hold, built in code, and the prefabs that
// Resources.Load finds by name. Textures set in the inspector are blank placeholders.
using UnityEngine;
using pumpkin.display;

public static class Scene
{
	static readonly string[] ballPrefabs = { "Pinky", "Greeny", "Limey", "Crush", "Cherry", "Blue", "Blacky", "Volleyball", "Basketball", "Soccer", "Golf", "Beachball", "Chrome", "Gold" };

	/// <summary>Unloads what was there, then builds the scene with its PlayerPrefs kept in prefsFile.</summary>
	public static void Build(string prefsFile)
	{
		// Unload runs first so that the last scene's objects, and any static state reset on
		// Engine.Unloading (such as the stub plugins' events, purchases and boards), are gone
		// before anything new is made.
		Engine.Unload();
		// Set before any component below is added, so every PlayerPrefs read and write of the
		// managers goes to this file.
		Engine.PrefsFile = prefsFile;

		GameObject camera = new GameObject("Main Camera");
		// Camera.main looks for a camera with this tag, so without it Camera.main gives null.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(1.7f, 2, -6);
		camera.AddComponent<Camera>();
		foreach (string name in new[] { "HalfPipe_0", "HalfPipe_1" })
			new GameObject(name).AddComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(4, 2, 40));
		GameObject launchPoint = new GameObject("LaunchPoint");
		launchPoint.transform.position = new Vector3(1.7f, 0.25f, 0);
		GameObject shadow = new GameObject("BallShadow");
		shadow.AddComponent<BallShadow>().projector = shadow.AddComponent<Projector>();
		GameObject look = new GameObject("BallLook");
		look.transform.position = new Vector3(1.7f, 1.5f, -5);
		look.AddComponent<BallLook>();

		GameObject game = new GameObject("Game");
		game.AddComponent<GameStateManager>();
		game.AddComponent<ScoreManager>();
		game.AddComponent<HeartManager>();
		game.AddComponent<LeaderboardManager>();
		game.AddComponent<SoundEngine>();
		game.AddComponent<InputManager>();
		game.AddComponent<Controls>();
		game.AddComponent<BallManager>();
		game.AddComponent<HoleManager>();
		game.AddComponent<RampManager>();
		GameEngine engine = game.AddComponent<GameEngine>();
		engine.launchPoint = launchPoint;
		// Touches within 100 pixels of the top count as the icon bar.
		engine.yPos = 100;
		engine.btnStyle = new GUIStyle();

		new GameObject("MainUniSWFContainer").AddComponent<MainUniSWFContainer>();
		Clip<PlayBtn>("PlayBtn");
		Clip<ScoreView>("ScoreView");
		Clip<Dialog>("Dialog");
		Clip<ReviveDialog>("ReviveDialog");
		Clip<RateMePanel>("RateMePanel");
		Clip<LeaderBoardPanel>("LeaderBoardPanel");

		// Images("PINK", 14) gives fourteen 128x128 textures named PINK, PINK1, PINK2 and so on up
		// to PINK13.
		ShieldMenu shieldMenu = Menu<ShieldMenu>("ShieldMenu", Images("PINK", 14));
		shieldMenu.btn = Texture("okBtn", 128, 64);
		shieldMenu.instructions = Texture("ballInstructions", 512, 64);
		Menu<RampMenu>("RampMenu", Images("PINKRamp", 14));
		// Only one 256x128 placeholder to start with; ImageDisplayXYHorizontal adjusts its range
		// and dots when the images are replaced.
		PurchaseMenu purchaseMenu = Menu<PurchaseMenu>("PurchaseMenu", Images("storeItem", 1, 256));
		purchaseMenu.gameObject.AddComponent<PurchaseMenuEventListeners>();
		purchaseMenu.btn = Texture("buyBtn", 128, 64);
		purchaseMenu.restoreBtn = Texture("restoreBtn", 128, 64);
		purchaseMenu.cancelBtn = Texture("cancelBtn", 64, 64);
		purchaseMenu.instructions = Texture("storeInstructions", 512, 64);

		foreach (string name in ballPrefabs)
		{
			GameObject ball = new GameObject(name);
			ball.tag = "Pinky";
			GameObject inner = new GameObject("InnerBall");
			inner.transform.parent = ball.transform;
			// The InnerBall child is made first so that Ball's innerBall is set as soon as the
			// component is added.
			ball.AddComponent<Ball>().innerBall = inner;
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<SphereCollider>();
			Engine.RegisterPrefab(name, ball);
		}

		GameObject hole = new GameObject("Hole");
		hole.tag = "Hole";
		GameObject heart = new GameObject("Heart");
		heart.transform.parent = hole.transform;
		Hole h = hole.AddComponent<Hole>();
		h.projector = hole.AddComponent<Projector>();
		hole.AddComponent<SphereCollider>();
		h.heart = heart.AddComponent<Heart>();
		// The host's heart command picks a Heart whose renderer is enabled, and the hole and heart
		// commands pass these colliders in OnTriggerEnter.
		heart.AddComponent<MeshRenderer>();
		heart.AddComponent<SphereCollider>();
		Engine.RegisterPrefab("Hole", hole);

		GameObject trailContainer = new GameObject("TrailContainer");
		GameObject trail = new GameObject("Trail");
		trail.transform.parent = trailContainer.transform;
		trail.AddComponent<Trail>();
		trail.AddComponent<MeshRenderer>();
		// The container is the prefab registered for the trail; the Trail script sits on its
		// child.
		Engine.RegisterPrefab("TrailContainer", trailContainer);
	}

	static void Clip<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// MovieClipBehaviour goes on ahead of T, so it is already on the object when T's own code
		// looks for it.
		go.AddComponent<MovieClipBehaviour>();
		go.AddComponent<T>();
	}

	static T Menu<T>(string name, Texture2D[] images) where T : ImageDisplayXYHorizontal
	{
		GameObject go = new GameObject(name);
		// Added before the menu so the display's Awake finds it through GetComponent when
		// swipeCtrl is unset.
		go.AddComponent<SwipeControlXY>();
		T menu = go.AddComponent<T>();
		menu.img = images;
		// Index 0 is the plain dot and index 1 the active one, as the display draws dot[1] only
		// for the current image.
		menu.dot = new[] { Texture("dot", 16, 16), Texture("dotActive", 16, 16) };
		return menu;
	}

	static Texture2D[] Images(string name, int count, int width = 128)
	{
		Texture2D[] images = new Texture2D[count];
		// Only the first image keeps the bare name; later ones append their index, so a count of 1
		// gives just the name.
		for (int i = 0; i < count; i++) images[i] = Texture(i == 0 ? name : name + i, width, 128);
		return images;
	}

	static Texture2D Texture(string name, int width, int height)
	{
		// Only the size and name are set; the texture holds no pixels.
		return new Texture2D(width, height) { name = name };
	}
}
