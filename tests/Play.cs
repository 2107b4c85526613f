using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh launch of the game through the runner, played with the runner's own commands.
public class Play
{
	readonly StringWriter _Out = new StringWriter();

	public Play(int seed = 1, SystemLanguage language = SystemLanguage.English)
	{
		System.Console.SetOut(_Out);
		Random.InitState(seed);
		Application.systemLanguage = language;
		Program.Start();
	}

	public string Output { get { return _Out.ToString(); } }

	public int Count(string text) { return Output.Split(text).Length - 1; }

	public Play Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Do(line);
		return this;
	}

	public Play Until(System.Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++)
			Do("wait 1");
		Assert.True(done());
		return this;
	}

	// Past both splash screens, on the main menu.
	public Play Menu() { return Do("wait 430"); }

	// From the main menu through the garage and the level screen into a race.
	public Play Race(int level)
	{
		PlayerPrefs.SetInt("MaxLevel", level);
		return Do("click Button_Play", "click Button_Start", "click ButtonLevel" + level, "wait 1");
	}

	// The result screen as a race on that level with that score leaves it.
	public Play Result(int level, int score)
	{
		DataInGame.Instance._CurLevel = level;
		DataInGame.Instance._Score = score;
		return Do("load UIResult", "wait 1");
	}

	public Play NoRivals()
	{
		GameScene._Instance._LevelController.GetComponent<EnemyController>()._DifficultyLevel = 0;
		return this;
	}

	// Puts the first rival on the player's car.
	public Play Crash()
	{
		Find("Car").transform.position = GameScene._Instance.getCurPlayer().position;
		return Do("wait 1");
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static bool Shown(string name) { return Find(name) != null; }
	public static bool Shown(string name, string child) { return Find(name).transform.Find(child).gameObject.activeInHierarchy; }
	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	public static string Played(string name) { return Find(name).GetComponent<UITweener>().played; }
	public static float Speed() { return Find("CarList").GetComponent<RotateObject>()._RotateSpeed; }
}
