/*
 * Builds in code the objects that the game's scenes and prefabs would hold, using blank named
 * objects for art and sounds, and registers them with Engine in build order. Register picks one of
 * two games by the start scene's name. Prefabs and asset arrays are made once at registration and
 * captured by the scene lambdas. Each lambda makes fresh scene objects every time its scene loads.
 * Add fills serialized fields by name through reflection, so every name string must match a field
 * of the component or of one of its base classes.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;
using TouchScript.Gestures;
using ALRATIX.Basketball.Gameplay;
using ALRATIX.Basketball.Managers;
using ALRATIX.Basketball.UI;
using ALRATIX.Basketball.Utils;

namespace Example
{
	/// <summary>
	/// What the project's scene and prefab files hold, built with blank placeholder art: "Main",
	/// "Court-A" and "Court-B" for the flick game, "Court" for the court game.
	/// </summary>
	public static class Scenes
	{
		public const string Main = "Main";
		public const string Court = "Court";
		public const string ProductID = "com.example.basketballshoot";

		// The court game starts alone, so its scene is build index 0.
		public static void Register(string startScene)
		{
			if(startScene == Court)
			{
				RegisterCourtGame();
			}
			else
			{
				// Any other name, such as Main or Court-A, registers the flick game, whose
				// Register calls give Main, Court-A and Court-B build indices 0, 1 and 2.
				RegisterFlickGame();
			}
		}

		#region Flick game
		private static void RegisterFlickGame()
		{
			// These menu prefabs are built once, outside every scene, and the same array goes to
			// each new WidgetManager whenever Main loads.
			GameObject[] widgets = {DefaultMenu(), MainMenu(), ModeSelection(), PlayerSelection(), Loading(), InGame()};
			string[] products = {".ball1", ".ball2", ".ball3", ".ball4", ".body0", ".orangekit", ".greenkit", ".redkit"};
			// Each suffix is appended to ProductID, so .ball1 becomes
			// com.example.basketballshoot.ball1; one array serves both as the iOS product IDs and
			// as the Android SKUs.
			string[] productIDs = products.Select(product => ProductID + product).ToArray();
			Texture[] bodies = Art<Texture>("body0", "body1", "body2", "body3");
			// Art makes new objects on every call, so both courts share these four ball materials,
			// while the Art calls inside the scene lambdas make new assets on each load.
			Material[] balls = Art<Material>("ball1", "ball2", "ball3", "ball4");

			Engine.Register(Main, () =>
			{
				GameObject canvas = Obj("Canvas");
				canvas.AddComponent<UISingleton>();
				Add<WidgetManager>(canvas, "widgets", widgets);
				Obj("GameInitializer").AddComponent<GameInitializer>();
				Add<IAPManager>(Obj("IAPManager"), "productID", ProductID, "iOSProductIDs", productIDs, "androidSKUs", productIDs);
				GameObject camera = Obj("Camera", null, 0f, 1.6f, -4f);
				camera.tag = "MainCamera";
				camera.AddComponent<Camera>();
				Renderer body = Add<Renderer>(Obj("Body"), "sharedMaterial", Art<Material>("body")[0]);
				// The camera's Animator is created inline and handed to PlayerCustomizer as
				// cameraAnimator; body is the Renderer just made with a body material.
				Add<PlayerCustomizer>(Obj("PlayerCustomizer"), "cameraAnimator", camera.AddComponent<Animator>(), "body", body, "bodyTextures", bodies);
			});
			Engine.Register("Court-A", () => FlickCourt(balls));
			Engine.Register("Court-B", () => FlickCourt(balls));
		}

		private static void FlickCourt(Material[] balls)
		{
			GameObject target = Obj("BallTarget", null, 0f, 3f, 0f);
			GameObject net = Obj("Net", null, 0f, 3f, 0f);
			net.tag = Constants.NET_TAG;
			// The net is a trigger collider tagged NET_TAG, and it also gets the Cloth that is
			// later handed to ShootController.
			Add<Collider>(net, "isTrigger", true);
			GameObject floor = Obj("Floor");
			floor.tag = Constants.FLOOR_TAG;
			floor.AddComponent<Collider>();

			GameObject player = Obj("Player", null, 0f, 0f, -5f);
			// In place of the shooting animation, setting the takeAim bool to true sends
			// DeatachAndShoot to Player 0.5 s later, which is 25 frames of 0.02 s.
			player.AddComponent<Animator>().BindEvent("takeAim", "DeatachAndShoot", 0.5f);
			player.AddComponent<PlayerController>();

			GameObject ball = Obj("Basketball", player, 0f, 1.5f, -4.5f);
			ball.tag = Constants.BASKETBALL_TAG;
			GameObject fire = Obj("Fire", ball);
			// Fire starts inactive, so neither it nor its behaviours appear in Engine.Scene until
			// something activates it.
			fire.SetActive(false);
			Add<BallController>(ball, "fireOnBall", fire, "ballSource", ball.AddComponent<AudioSource>(), "ballSwoosh", Art<AudioClip>("swoosh")[0], "ballBounce", Art<AudioClip>("bounce")[0]);
			Add<Rigidbody>(ball, "isKinematic", true);
			ball.AddComponent<SphereCollider>();
			// The ball starts with the first of the shared materials, the same array given to
			// ShootController as basketballsMat.
			Add<Renderer>(ball, "sharedMaterial", balls[0]);

			// There are three shooting spots, one straight ahead and one 4 units to either side;
			// only the first is marked playPerfect.
			ShootController.ShootPoint[] points =
			{
				new ShootController.ShootPoint { shootPosition = Obj("ShootPoint1", null, 0f, 0f, -5f).transform, playPerfect = true },
				new ShootController.ShootPoint { shootPosition = Obj("ShootPoint2", null, 4f, 0f, -3f).transform },
				new ShootController.ShootPoint { shootPosition = Obj("ShootPoint3", null, -4f, 0f, -3f).transform }
			};
			GameObject shooter = Obj("ShootController");
			shooter.AddComponent<FlickGesture>();
			Add<ShootController>(shooter, "ballTarget", target.transform, "shootPoints", points, "basketball", ball, "basketballNet", net.AddComponent<Cloth>(), "basketballsMat", balls);
		}

		private static GameObject DefaultMenu()
		{
			GameObject menu = Engine.Prefab(WidgetName.BasketballDefaultMenu.ToString());
			Add<UIDefaultMenu>(menu, "profileButton", Btn(menu, "Profile"), "levelLabel", Txt(menu, "Level"), "xpsLabel", Txt(menu, "XP"), "xpsBar", Add<Image>(Obj("XPBar", menu)));
			return menu;
		}

		private static GameObject MainMenu()
		{
			GameObject menu = Engine.Prefab(WidgetName.BasketballMainMenu.ToString());
			GameObject info = Obj("InfoPanel", menu);
			GameObject shop = Obj("BallsPanel", menu);
			// Both panels start inactive, so their buttons stay out of Engine.Scene and screen
			// prints until activated.
			info.SetActive(false);
			shop.SetActive(false);
			Add<UIMainMenu>(menu,
				"playButton", Btn(menu, "Play"), "moreGamesButton", Btn(menu, "MoreGames"), "rateUsButton", Btn(menu, "RateUs"),
				"settingsButton", Btn(menu, "Settings"), "infoButton", Btn(menu, "Info"), "restoreButton", Btn(menu, "Restore"),
				"characterSelectionButton", Btn(menu, "Players"),
				"infoPanel", info, "youtubeButton", Btn(info, "YouTube"), "booksButton", Btn(info, "Books"),
				"coachingButton", Btn(info, "Coaching"), "bookingButton", Btn(info, "Booking"), "closeButton", Btn(info, "Close"),
				"ballsPanel", shop, "priceLabel", Txt(shop, "Price", "$0.99"), "nextButton", Btn(shop, "Next"), "prevButton", Btn(shop, "Prev"),
				"selectButton", Btn(shop, "Select"), "buyButton", Btn(shop, "Buy"), "shopCloseButton", Btn(shop, "ShopClose"),
				"ballImage", Add<Image>(Obj("Ball", shop)), "balls", Art<Sprite>("ball1", "ball2", "ball3", "ball4"));
			return menu;
		}

		private static GameObject ModeSelection()
		{
			GameObject menu = Engine.Prefab(WidgetName.BasketballModeSelection.ToString());
			Add<UIModeSelection>(menu,
				"modeAButton", Btn(menu, "ModeA"), "modeBButton", Btn(menu, "ModeB"), "modeCButton", Btn(menu, "ModeC"), "modeDButton", Btn(menu, "ModeD"),
				"backButton", Btn(menu, "Back"), "nextButton", Btn(menu, "Next"), "previousButton", Btn(menu, "Previous"),
				"courtImage", Add<Image>(Obj("Court", menu)), "courtImages", Art<Sprite>("Court-A", "Court-B"));
			return menu;
		}

		private static GameObject PlayerSelection()
		{
			GameObject menu = Engine.Prefab(WidgetName.BasketballPlayerSelection.ToString());
			Add<UIPlayerSelection>(menu,
				"priceLabel", Txt(Obj("PricePanel", menu), "Price", "$1.99"), "nextButton", Btn(menu, "Next"), "previousButton", Btn(menu, "Previous"),
				"useButton", Btn(menu, "Use"), "buyButton", Btn(menu, "Buy"), "backButton", Btn(menu, "Back"));
			return menu;
		}

		private static GameObject Loading()
		{
			GameObject panel = Engine.Prefab(WidgetName.BasketballLoadingPanel.ToString());
			// No field holds this text; it only makes the panel show Loading... in a screen print.
			Txt(panel, "Loading", "Loading...");
			panel.AddComponent<UILoading>();
			return panel;
		}

		private static GameObject InGame()
		{
			GameObject panel = Engine.Prefab(WidgetName.BasketballInGame.ToString());
			GameObject gameover = Obj("GameOver", panel);
			gameover.SetActive(false);
			Add<UIInGame>(panel, "scoreLabel", Txt(panel, "Score"), "remainingCountLabel", Txt(panel, "Remaining"),
				"gameoverPanel", gameover, "finalScoreLabel", Txt(gameover, "FinalScore"), "restartButton", Btn(gameover, "Restart"), "homeButton", Btn(gameover, "Home"));
			return panel;
		}
		#endregion

		#region Court game
		private static void RegisterCourtGame()
		{
			// The court game's ball is a prefab on layer 8, made once; Shoot instantiates a copy
			// of it at the camera for each throw.
			GameObject ball = Engine.Prefab("Ball");
			ball.layer = 8;
			Add<Ball>(ball, "fuegoBola", Engine.Prefab("Flame"), "channelCount", 2, "rebote", Art<AudioClip>("bounce")[0], "fire", Art<AudioClip>("fire")[0]);
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<SphereCollider>();
			// Order matters: Shoot gives each clip its own channel by index and loops index 0,
			// here ambience, from its Start.
			AudioClip[] sounds = Art<AudioClip>("ambience", "sound1", "combo", "countdown", "sound4", "swish", "warning");

			Engine.Register(Court, () =>
			{
				GameObject player = Obj("Player");
				player.tag = "Player";
				player.layer = 10;
				player.AddComponent<Collider>();
				player.AddComponent<CharacterMotor>();
				Add<MouseLook>(player, "enabled", false);

				GameObject hoop1 = Trigger("Hoop1", 11, 0f, 3.05f, 10f);
				// The two hoops are triggers on layer 11 at height 3.05, 20 units apart along z;
				// Shoot measures its distance and facing to each of them.
				GameObject hoop2 = Trigger("Hoop2", 11, 0f, 3.05f, -10f);
				GameObject camera = Obj("Camera", player, 0f, 1.7f, 0f);
				camera.tag = "MainCamera";
				camera.AddComponent<Camera>();
				// When the host reports Camera and Rack touching, Shoot on the camera gets the
				// Rack's collider and the Rack gets this one.
				camera.AddComponent<Collider>();
				Add<Shoot>(camera, "ball", ball, "hoop1", hoop1, "hoop2", hoop2, "sounds", sounds);
				camera.AddComponent<Options>();

				// The zone's Limitation is handed to Score, which adds 2 instead of 3 while the
				// zone's doble flag is set.
				Limitation zone = Trigger("Zone", 0, 0f, 0f, 6f).AddComponent<Limitation>();
				GameObject board = Trigger("Board", 0, 0f, 3.5f, 10.5f);
				board.AddComponent<AudioSource>();
				Add<BoardsSound>(board, "beat", Art<AudioClip>("beat")[0]);
				GameObject floor = Obj("Floor");
				floor.layer = 12;
				floor.AddComponent<Collider>();
				Trigger("Rack", 0, 2f, 1f, 0f).tag = "Rack";

				GameObject scoreboard = Obj("Scoreboard");
				scoreboard.tag = "Score";
				GameObject hudObject = Obj("HUD");
				hudObject.tag = "Hud";
				GUISkin[] skins = Art<GUISkin>("puntajeGUI", "fontLed", "BigLed", "normalButton", "verde", "rojo");
				// The skins and textures are listed in the same order as the field pairs below,
				// which pick them by index, 0 to 5 and 0 to 10.
				Texture2D[] textures = Art<Texture2D>("puntuacionMenu", "Mira", "spec", "tantos", "x2", "x3", "BarOff2", "BarOn2", "escudo", "tablero", "botonVolveraIntentar");
				HUD hud = Add<HUD>(hudObject, "GameStarted", true, "scoreboard", scoreboard,
					"puntajeGUI", skins[0], "fontLed", skins[1], "BigLed", skins[2], "normalButton", skins[3], "verde", skins[4], "rojo", skins[5],
					"puntuacionMenu", textures[0], "Mira", textures[1], "spec", textures[2], "tantos", textures[3], "x2", textures[4], "x3", textures[5],
					"BarOff2", textures[6], "BarOn2", textures[7], "escudo", textures[8], "tablero", textures[9], "botonVolveraIntentar", textures[10]);
				Add<Score>(scoreboard, "zone", zone, "hud", hud);
			});
		}

		private static GameObject Trigger(string name, int layer, float x, float y, float z)
		{
			GameObject trigger = Obj(name, null, x, y, z);
			trigger.layer = layer;
			Add<Collider>(trigger, "isTrigger", true);
			return trigger;
		}
		#endregion

		#region Building
		private static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent == null ? null : parent.transform;
			go.transform.position = new Vector3(x, y, z);
			return go;
		}

		// Adds a component and sets its serialized fields, private ones too, as the scene file would.
		private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
		{
			T component = go.AddComponent<T>();
			// fields alternates names and values, so an odd count ends in an index error on the
			// last name, and a value of the wrong type makes SetValue throw.
			for(int i = 0; i < fields.Length; i += 2)
			{
				FieldInfo field = null;
				// The search walks up from T because GetField does not return private fields
				// declared on a base class; if a name is found nowhere, type becomes null and the
				// next GetField call throws.
				for(Type type = typeof(T); field == null; type = type.BaseType)
				{
					field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				field.SetValue(component, fields[i + 1]);
			}
			return component;
		}

		private static Button Btn(GameObject parent, string name)
		{
			return Obj(name, parent).AddComponent<Button>();
		}

		private static Text Txt(GameObject parent, string name, string text = "")
		{
			return Add<Text>(Obj(name, parent), "text", text);
		}

		private static T[] Art<T>(params string[] names) where T : UnityEngine.Object, new()
		{
			// Each call makes new objects that have only a name, so two calls with the same name
			// give two different assets.
			return names.Select(name => new T { name = name }).ToArray();
		}
		#endregion
	}
}
