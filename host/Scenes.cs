// The engine's part that the editor would hold: each scene's objects with their fields set, and the prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

// A button: the interface kit calls Click in the update of the frame in which it is touched while active.
public class Clickable : MonoBehaviour
{
	/// <summary>
	/// Set by Button, or directly for level buttons; it may be null, as for the Shop's first buy
	/// button, and then a touch only clears the flag.
	/// </summary>
	public Action Click;
	/// <summary>
	/// Raised by the runner's "click NAME" command when the named object has this component;
	/// otherwise that command sets GUI.clicked instead.
	/// </summary>
	internal bool touched;

	void Update()
	{
		if (touched)
		{
			// Cleared before the handler runs, so one click command gives one Click call.
			touched = false;
			Click?.Invoke();
		}
	}
}

public static class Scenes
{
	/// <summary>
	/// Maps each scene name to its builder. Program.Start routes Engine.sceneBuilder through this
	/// indexer, so loading a name missing here throws KeyNotFoundException. The runner's load
	/// command checks ContainsKey first and prints instead.
	/// </summary>
	internal static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
	{
		["UILoading0"] = Loading0, ["UILoading"] = Loading, ["UIMain"] = MainMenu, ["UISelect"] = Garage,
		["UILevel"] = Levels, ["GameScene"] = Race, ["UIResult"] = Result, ["UIShop"] = Shop, ["Example"] = ExampleScene,
	};

	/// <summary>
	/// Filled by Prefabs, which Program.Start hands to Engine.Build before the first LoadLevel. The
	/// scene builders copy these into their scripts, so a builder run before Prefabs would hand
	/// over nulls.
	/// </summary>
	static GameObject _GlobalController;
	static ParticleSystem _ParticleDie, _ParticleAcc, _ParticleUnlock;

	/// <summary>
	/// x, y and z become the local position, set after the parent, so they are offsets from that
	/// parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the new component, not its object; the object carries the given name.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Returns the transform it was given, so calls nest. In Race, the four nested calls on
	/// Sprite_Acc add TweenAlpha first and TweenPosition last to one object.
	/// </summary>
	static Transform With<T>(Transform t) where T : Component, new()
	{
		t.gameObject.AddComponent<T>();
		return t;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Returns the transform because the scripts hold their buttons as Transform fields. With
	/// active false the button starts hidden, as Garage's select and unlock buttons do.
	/// </summary>
	static Transform Button(string name, Transform parent, Action click, bool active = true)
	{
		Clickable button = Add<Clickable>(name, parent);
		button.Click = click;
		button.gameObject.SetActive(active);
		return button.transform;
	}

	static void Collider(GameObject go, float radius)
	{
		Collider c = go.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = true;
	}

	/// <summary>
	/// Each scene builder begins here; the camera's Preference is given a reference back to that
	/// same camera.
	/// </summary>
	static Camera MainCamera()
	{
		Camera camera = Add<Camera>("Main Camera");
		camera.gameObject.AddComponent<Preference>().mainCamera = camera;
		return camera;
	}

	/// <summary>
	/// The object is first made like any scene object, then given to Engine.Remove and stored under
	/// path, the key Resources.Load looks up. A second call with the same path replaces the first.
	/// </summary>
	static GameObject Prefab(string path, GameObject go)
	{
		Engine.Remove(go, false);
		Resources.prefabs[path] = go;
		return go;
	}

	/// <summary>
	/// Registered as "Particle/" plus the name; the returned component sits on the prefab object
	/// itself.
	/// </summary>
	static ParticleSystem Particle(string name)
	{
		return Prefab("Particle/" + name, Make(name)).AddComponent<ParticleSystem>();
	}

	internal static void Prefabs()
	{
		_GlobalController = Prefab("GameGlobalController", Make("GameGlobalController"));
		AudioController audio = _GlobalController.AddComponent<AudioController>();
		// Each public AudioClip field of AudioController gets a clip named after the field with
		// its first three characters dropped, so a field named xyzJump would give a clip named
		// Jump, which AudioSource.Play prints. A field name shorter than three characters would
		// throw.
		foreach (var field in typeof(AudioController).GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(audio, new AudioClip { name = field.Name.Substring(3) });
		_GlobalController.AddComponent<DataGame>();
		_GlobalController.AddComponent<DataInGame>();

		// Each map holds 18 levels; the target and the number of rivals rise with the level.
		for (int i = 1; i <= 90; i++)
		{
			GameObject level = Prefab("Level/LevelController" + i, Make("LevelController" + i));
			// Level 1 gives Map1 and target 2. Level 18 gives Map1 and 11, level 19 gives Map2 and
			// 11, and level 90 gives 89/18 = 4, so Map5, with target 47.
			level.AddComponent<LevelController>()._LevelData = new LevelData { _MapID = (MapID)((i - 1) / 18), _TargetScore = 2 + i / 2 };
			// Levels 1 to 12 get difficulty 1, level 13 gets 2, and level 90 gets 1 + 89/12 = 8.
			level.AddComponent<EnemyController>()._DifficultyLevel = 1 + (i - 1) / 12;
		}

		// Rivals circle on loops of radius 2 whose centres lie 3.5 from the player's, so the loops cross; each car
		// drives in along the outer side before its loop starts turning.
		for (int k = 0; k < 8; k++)
		{
			bool anti = k >= 4;
			// k 0 to 3 sit at 0, 90, 180 and 270 degrees, and k 4 to 7 at 45, 135, 225 and 315.
			// With this rotation, k 1 puts the root at (0, 0, -3.5).
			Quaternion turn = Quaternion.AngleAxis(90 * k + (anti ? 45 : 0), Vector3.up);
			GameObject root = Make("EnemyCar");
			root.transform.localPosition = turn * new Vector3(3.5f, 0, 0);
			root.transform.localRotation = turn;
			RotateObject rotate = root.AddComponent<RotateObject>();
			rotate._RotateDirection = anti ? -1 : 1;
			rotate._RotateSpeed = 1;
			root.AddComponent<Enemy>();
			// The car sits 2 from its root along local x. Anticlockwise cars start at local z -4
			// instead of 4 and are turned half round.
			GameObject car = Make("Car", root.transform, 2, 0, anti ? -4 : 4);
			car.tag = "Enemy";
			if (anti)
				car.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
			Collider(car, 0.4f);
			// k % 4 + 1 numbers each direction from 1 to 4: k 5 gives EnemyCar_AC2 and k 2 gives
			// EnemyCar_C3.
			Prefab("Enemy/EnemyCar_" + (anti ? "AC" : "C") + (k % 4 + 1), root);
		}

		Prefab("BrakeMark", Make("BrakeMark")).AddComponent<BrakeMark>();
		_ParticleDie = Particle("PlayerDie");
		_ParticleAcc = Particle("Acc");
		_ParticleUnlock = Particle("Unlock");
	}

	static void Loading0()
	{
		Camera camera = MainCamera();
		camera.backgroundColor = new Color(1, 1, 1);
		camera.gameObject.AddComponent<UI_Loading0>();
	}

	static void Loading()
	{
		UI_Loading ui = MainCamera().gameObject.AddComponent<UI_Loading>();
		ui._title = Make("Title").transform;
		ui._GameGlobalControllerPrefab = _GlobalController;
	}

	static void MainMenu()
	{
		MainCamera();
		UI_Main ui = Add<UI_Main>("UI Root");
		Transform t = ui.transform;
		// The "on" button shows while music plays and turns it off, and the other way round.
		ui._ButtonMusicOn = Button("Button_MusicOn", t, ui.Button_MusicOff);
		ui._ButtonMusicOff = Button("Button_MusicOff", t, ui.Button_MusicOn);
		ui._Background = Add<SpriteRenderer>("Background", t);
		ui._Title = Make("Title", t).transform;
		// LocalizationTool.SetImg looks these two children up by exactly these names, so renaming
		// either makes that lookup fail.
		Make("Chinese", ui._Title);
		Make("English", ui._Title);
		Button("Button_Play", t, ui.Button_Play);
		Button("Button_Shop", t, ui.Button_Shop);
		Button("Button_LeaderBoard", t, ui.Button_LeaderBoard);
		Button("Button_Rate", t, ui.Button_Rate);

		// The car faces so that its local -z drives along +x.
		GameObject car = Make("Car", null, -34.6f, -2.4f, 13.1f);
		car.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
		car.AddComponent<CarMoveMain>();
		Water water = Add<Water>("Water");
		var layers = new Transform[3][];
		for (int l = 0; l < 3; l++)
		{
			layers[l] = new Transform[2];
			for (int i = 0; i < 2; i++)
				layers[l][i] = Make("Water" + (l + 1) + "_" + (i + 1), water.transform, i * 10.77f).transform;
		}
		water._Water1 = layers[0];
		water._Water2 = layers[1];
		water._Water3 = layers[2];
	}

	static void Garage()
	{
		MainCamera();
		UI_Select ui = Add<UI_Select>("UI Root");
		Transform t = ui.transform;
		ui._CarList = Make("CarList").transform;
		for (int i = 1; i <= 10; i++)
			Make("Car" + i, ui._CarList, 10 * (i - 1));
		ui._ScrollView = Add<UIScrollView>("ScrollView", t);
		Transform grid = Make("Grid", ui._ScrollView.transform).transform;
		for (int i = 1; i <= 10; i++)
			With<UISprite>(Make("Sprite" + i, grid, 800 * (i - 1)).transform);
		ui._ButtonStart = Button("Button_Start", t, ui.Button_StartGame);
		ui._ButtonSelect = Button("Button_Select", t, ui.Button_Select, false);
		ui._ButtonUnlock = Button("Button_Unlock", t, ui.Button_Unlock, false);
		// Placed under the unlock button, so it hides and shows with it.
		ui._LabelCarValue = Label("Label_CarValue", ui._ButtonUnlock);
		ui._LabelGold = Label("Label_Gold", t);
		ui._ButtonBuy1 = With<TweenPosition>(Button("Button_Buy1", t, ui.Button_Buy1));
		Label("LabelMoney1", ui._ButtonBuy1);
		Transform cars = Make("Sprite", ui._ButtonBuy1).transform;
		// Nine children, SpriteCar2 to SpriteCar10, one for each car after Car1.
		for (int i = 2; i <= 10; i++)
			Make("SpriteCar" + i, cars);
		ui._ButtonBuyAll = With<TweenPosition>(Button("Button_BuyAll", t, ui.Button_BuyAll));
		ui._SpriteGetGold = With<TweenPosition>(Make("Sprite_GetGold", t).transform);
		ui._LabelGetGold = Label("Label_GetGold", ui._SpriteGetGold);
		ui._ButtonVideo = With<TweenPosition>(Button("Button_Video", t, ui.Button_Video));
		ui._ParticleUnlock = _ParticleUnlock;
		Button("Button_Back", t, ui.Button_Back);
	}

	static void Levels()
	{
		MainCamera();
		UI_Level ui = Add<UI_Level>("UI Root");
		Transform t = ui.transform;
		ui._ScrollView = Add<UIScrollView>("ScrollView", t);
		ui._Page = new Transform[6];
		for (int p = 0; p < 6; p++)
		{
			// Pages lie 1280 apart, the screen width. With pages reaching 6400, the scroll view's
			// x stays between -6400 and 0.
			ui._Page[p] = Make("Page" + (p + 1), ui._ScrollView.transform, 1280 * p).transform;
			Transform grid = Make("Grid", ui._Page[p]).transform;
			// Page p holds levels 15p+1 to 15p+15: Page1 has 1 to 15 and Page6 has 76 to 90,
			// matching the 90 level prefabs.
			for (int n = 15 * p + 1; n <= 15 * p + 15; n++)
			{
				ButtonSelectLevel level = Add<ButtonSelectLevel>("ButtonLevel" + n, grid);
				// The runner's "click ButtonLevelN" finds this object by name and reaches OnClick
				// through its Clickable.
				level.gameObject.AddComponent<Clickable>().Click = level.OnClick;
				// An outer label showing the level number holds an inner, empty label; both are
				// named Label.
				Label("Label", Label("Label", level.transform, "" + n).transform);
				Make("SpriteLock", level.transform);
				Make("SpriteTrophy", level.transform);
				Transform bg = Make("Bg", level.transform).transform;
				// One child per map, Map1 to Map5, matching the five MapID values.
				for (int m = 1; m <= 5; m++)
					Make("Map" + m, bg);
			}
		}
		ui._LabelTotalScore = Label("Label_TotalScore", t);
		Button("Button_Back", t, ui.Button_Back);
		Button("Button_Shop", t, ui.Button_Shop);
		Button("Button_LeaderBoard", t, ui.Button_LeaderBoard);
	}

	static void Race()
	{
		Camera camera = MainCamera();
		// Ten above the origin, the centre of the player's loop.
		camera.transform.localPosition = new Vector3(0, 10, 0);
		GameScene game = camera.gameObject.AddComponent<GameScene>();
		camera.gameObject.AddComponent<CameraEffect>();
		game._MainCamera = camera;

		// The player's cars run clockwise on a loop of radius 2; the start line lies 25 degrees behind them.
		RotateObject list = Add<RotateObject>("CarList");
		list._RotateDirection = 1;
		list._RotateSpeed = 1;
		list._IsRotateEnable = true;
		game._CarList = list.transform;
		for (int i = 1; i <= 10; i++)
		{
			// All ten cars share the same local spot, 2 along x under the turning CarList.
			GameObject car = Make("Car" + i, list.transform, 2);
			Player player = car.AddComponent<Player>();
			player._BrakeMarkDeltaX = 0.15f;
			player._ParticleAcc = _ParticleAcc;
			car.AddComponent<Animator>().enabled = false;
			Collider(car, 0.4f);
			Make("Point light", car.transform);
			Make("BrakeLight", car.transform);
		}
		float behind = 25 * Mathf.PI / 180;
		// cos 25° ≈ 0.906 and sin 25° ≈ 0.423 put the line at about (1.81, 0, 0.85), on the same
		// radius-2 circle as the cars.
		GameObject start = Make("StartLine", null, 2 * (float)Math.Cos(behind), 0, 2 * (float)Math.Sin(behind));
		start.tag = "StartLine";
		Collider(start, 0.3f);
		game._StartLine = start.transform;
		game._ParticlePlayerDie = _ParticleDie;
		game._ImageNight = Make("ImageNight").transform;

		Transform t = Make("UI Root").transform;
		game._LabelScore = Label("Label_Score", t);
		game._LabelTarget = Label("Label_Target", t);
		game._LabelGold = Label("Label_Gold", t);
		game._LabelIntro = Make("LabelIntro", t).transform;
		Label("Label_Tip 1", game._LabelIntro);
		Label("Label_Tip 2", game._LabelIntro);
		game._SpriteAddGold = With<TweenPosition>(With<TweenColor>(Make("Sprite_AddGold", t).transform));
		game._SpriteWin = With<TweenScale>(Make("Sprite_Win", t).transform);
		game._SpriteAcc = With<TweenPosition>(With<TweenScale>(With<UISprite>(With<TweenAlpha>(Make("Sprite_Acc", t).transform))));
		game._SpriteDec = With<TweenPosition>(With<TweenScale>(With<UISprite>(With<TweenAlpha>(Make("Sprite_Dec", t).transform))));
	}

	static void Result()
	{
		MainCamera();
		Transform root = Make("UI Root").transform;
		UI_Result ui = Add<UI_Result>("UI_Result", root);
		ui._UIRoot = root;
		ui._LabelScore = Label("Label_ScoreNum", root);
		ui._LabelBestScore = Label("Label_BestScoreNum", root);
		ui._LabelBestScoreTip = Label("Label_NewBest", root);
		ui._LabelBestScoreTip.gameObject.SetActive(false);
		ui._LabelGold = Label("Label_Gold", root);
		ui._LabelWin = Label("Label_Win", root);
		ui._LabelLose = Label("Label_Lose", root);
		ui._LabelLevelNum = Label("Label_LevelNum", root);
		ui._Background = Add<SpriteRenderer>("Background", root);
		Label("Label_Level", root);
		Label("Label_Score", root);
		Label("Label_BestScore", root);
		ui._ButtonVideo = Button("Button_Video", root, ui.Button_Video);
		Label("Label", ui._ButtonVideo);
		ui._ButtonNext = Button("Button_Next", root, ui.Button_Next);
		Button("Button_Home", root, ui.Button_Home);
		Button("Button_Restart", root, ui.Button_Restart);
		Button("Button_Shop", root, ui.Button_Shop);
		Button("Button_Level", root, ui.Button_Level);
		Button("Button_LeaderBoard", root, ui.Button_LeaderBoard);
		Button("Button_RemoveAd", root, ui.Button_RemoveAd);
	}

	static void Shop()
	{
		MainCamera();
		UI_Shop ui = Add<UI_Shop>("UI Root");
		Transform t = ui.transform;
		// Car 1 is given, so its buy button has no handler.
		Action[] buy = { null, ui.Button_Buy2, ui.Button_Buy3, ui.Button_Buy4, ui.Button_Buy5 };
		Action[] select = { ui.Button_Select1, ui.Button_Select2, ui.Button_Select3, ui.Button_Select4, ui.Button_Select5 };
		// Index i in these three arrays serves car i+1: index 1 holds Button_Buy2, Button_Select2
		// and SpriteActive2.
		ui._ButtonBuy = new Transform[5];
		ui._ButtonSelect = new Transform[5];
		ui._SpriteActive = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			ui._ButtonBuy[i] = Button("Button_Buy" + (i + 1), t, buy[i]);
			ui._ButtonSelect[i] = Button("Button_Select" + (i + 1), t, select[i]);
			ui._SpriteActive[i] = Make("SpriteActive" + (i + 1), t).transform;
		}
		ui._SpriteGetGold = With<TweenPosition>(Make("Sprite_GetGold", t).transform);
		ui._LabelGetGoldNum = Label("Label_GetGoldNum", ui._SpriteGetGold);
		ui._LabelGold = Label("Label_Gold", t);
		Button("Button_Back", t, ui.Button_Back);
		Button("Button_Video", t, ui.Button_Video);
	}

	static void ExampleScene()
	{
		MainCamera();
		Add<Example>("Example");
	}
}
