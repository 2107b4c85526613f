/*
 * Each test plays one job of the game through Play, the way a player would: it chains steps such
 * as waits, clicks, drags, touches, key presses and scene loads, together with helpers such as
 * Menu, Race, Result and Crash. It then checks what the player would see (shown objects, label
 * texts, camera colour), the saved PlayerPrefs values and the lines written to Play's output.
 * Steps build on one another, so each assert depends on the steps before it in its test. Several
 * tests also set PlayerPrefs directly, after Menu, to seed gold, levels or scores.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, played as a player would.
public class JobTests
{
	[Fact]
	public void StartUpFadesBothSplashesSeedsTheSaveDataAndMakesTheControllerOnce()
	{
		var p = new Play().Do("wait 175");
		float b = Play.Find("Main Camera").GetComponent<Camera>().backgroundColor.b;
		// A blue channel strictly between 0 and 1 shows that the splash fade is part-way through,
		// not finished.
		Assert.True(b > 0 && b < 1);
		p.Do("wait 100");
		Assert.NotNull(Play.Find("Main Camera").GetComponent<UI_Loading>());
		Assert.True(Play.Find("Main Camera").GetComponent<Camera>().backgroundColor.b > 0);
		Assert.Equal(1, Play.Pref("IsInitialized"));
		Assert.Equal(1, Play.Pref("PlayerUnlock1"));
		Assert.Equal(1, Play.Pref("MaxLevel"));
		p.Do("wait 155");
		Assert.True(Play.Shown("Button_Play"));
		p.Do("load UILoading", "wait 230");
		Assert.True(Play.Shown("Button_Play"));
		// Reloading the loading scene must not make a second DataGame; this is the "once" in the
		// test name.
		Assert.Single(Engine.All<DataGame>());
	}

	[Fact]
	public void MainMenuKeepsMusicOpensTheGarageMovesItsSceneryAndExitsOnEscape()
	{
		var p = new Play().Menu();
		Transform car = Play.Find("Car").transform, water = Play.Find("Water3_1").transform;
		float carX = car.position.x, waterX = water.position.x;
		p.Do("wait 10");
		Assert.Equal(carX + 0.2f, car.position.x, 3);
		Assert.Equal(waterX - 0.2f, water.position.x, 3);

		// The reload checks that the muted choice is saved and read back when the scene is built
		// again, not just toggled on screen.
		p.Do("click Button_MusicOn", "load UIMain", "wait 1");
		Assert.Equal(0, Play.Pref("IsMusicOn"));
		Assert.True(Play.Shown("Button_MusicOff"));
		Assert.False(Play.Shown("Button_MusicOn"));
		p.Do("click Button_MusicOff");
		Assert.Equal(1, Play.Pref("IsMusicOn"));
		Assert.True(Play.Shown("Button_MusicOn"));

		foreach (string button in new[] { "Button_Play", "Button_Shop" })
		{
			p.Do("load UIMain", "wait 1", "click " + button);
			Assert.True(Play.Shown("Button_Start"));
		}
		p.Do("load UIMain", "key Escape");
		// Pressing Escape must show an interstitial ad and also quit the application.
		Assert.Contains("showInterstitial at 103", p.Output);
		Assert.True(Application.quitting);
	}

	[Fact]
	public void GarageUnlocksWithGoldSelectsBuysUnpaidGivesVideoGoldAndStarts()
	{
		var p = new Play().Menu();
		PlayerPrefs.SetInt("Gold", 200);
		p.Do("click Button_Play", "drag -800");
		Assert.True(Play.Shown("Button_Unlock"));
		Assert.Equal("150", Play.Text("Label_CarValue"));
		p.Do("click Button_Unlock");
		Assert.Equal(1, Play.Pref("PlayerUnlock2"));
		// 200 gold minus the 150 shown on Label_CarValue leaves 50.
		Assert.Equal(50, Play.Pref("Gold"));
		p.Do("click Button_Select");
		Assert.Equal(2, Play.Pref("CurPlayer"));
		Assert.True(Play.Shown("Button_Start"));

		p.Do("drag -800", "click Button_Buy1");
		Assert.Contains("purchase car_2_0.99: unpaid", p.Output);
		Assert.Equal(0, Play.Pref("PlayerUnlock3"));
		p.Do("click Button_Video");
		// The video reward is checked only as a range: 50 gold plus 10 to 49 gives 60 to 99. The
		// label must then match the saved value.
		Assert.InRange(Play.Pref("Gold"), 60, 99);
		Assert.Equal("" + Play.Pref("Gold"), Play.Text("Label_Gold"));

		p.Do("drag 800", "click Button_Start");
		Assert.True(Play.Shown("ButtonLevel1"));
	}

	[Fact]
	public void LevelScreenShowsBestScoresMapsAndTotalAndStartsAnOpenLevel()
	{
		var p = new Play().Menu();
		PlayerPrefs.SetInt("MaxLevel", 2);
		PlayerPrefs.SetInt("BestScore1", 4);
		PlayerPrefs.SetInt("BestScore2", 1);
		p.Do("click Button_Play", "click Button_Start", "wait 1");
		Assert.Equal("4", Play.Find("ButtonLevel1").transform.Find("Label/Label").GetComponent<UILabel>().text);
		// The total is the sum of the best scores: 4 + 1 = 5.
		Assert.Equal("5", Play.Text("Label_TotalScore"));
		Assert.True(Play.Shown("ButtonLevel1", "Bg/Map1"));
		Assert.False(Play.Shown("ButtonLevel1", "Bg/Map2"));
		Assert.True(Play.Shown("ButtonLevel19", "Bg/Map2"));
		Assert.False(Play.Shown("ButtonLevel19", "Bg/Map1"));

		p.Do("click ButtonLevel2", "wait 1");
		Assert.Contains("StartLevel 2", p.Output);
		// The target for level 2 is 3 and for level 1 is 2, so the target here is the level plus
		// one.
		Assert.Equal("3", Play.Text("Label_Target"));
		p.Do("load UILevel", "wait 1");
		// Button_StartGame is called directly with the level as a string, bypassing the button
		// click.
		Play.Find("UI Root").GetComponent<UI_Level>().Button_StartGame("1");
		p.Do("wait 1");
		Assert.Equal("2", Play.Text("Label_Target"));
	}

	[Fact]
	public void RaceStartsOnATapScoresLapsWithGoldAndEndsInACrash()
	{
		var p = new Play().Menu().Race(1).Do("touch 900");
		Assert.False(Play.Shown("LabelIntro"));
		Assert.Equal(Play.Shown("ImageNight"), Play.Shown("Point light"));
		Assert.Equal("2", Play.Text("Label_Target"));
		// The race is run until the first lap scores, and each point must also add one gold, both
		// on the label and in the prefs.
		p.Until(() => Play.Text("Label_Score") == "1");
		Assert.Equal("1", Play.Text("Label_Gold"));
		Assert.Equal(1, Play.Pref("Gold"));

		p.Crash();
		Assert.True(GameScene._Instance._IsGameOver);
		Assert.Contains("[device] vibrate", p.Output);
		Assert.Contains("[audio] SFXDie", p.Output);
		Assert.NotEqual(0, Play.Find("Main Camera").transform.position.x);
		p.Do("wait 49");
		Assert.False(Play.Shown("UI_Result"));
		// The result must not be up 49 waits after the crash but must be up 2 waits later.
		p.Do("wait 2");
		Assert.Equal("1", Play.Text("Label_ScoreNum"));
	}

	[Fact]
	public void ResultSavesTheBestUnlocksTheNextLevelAndLeadsOn()
	{
		// A score of 3 on level 1 beats the target of 2. That makes it a win, a new best, and
		// unlocks level 2.
		var p = new Play().Menu().Result(1, 3);
		Assert.Equal("3", Play.Text("Label_ScoreNum"));
		Assert.Equal("3", Play.Text("Label_BestScoreNum"));
		Assert.Equal(3, Play.Pref("BestScore1"));
		Assert.True(Play.Shown("Label_NewBest"));
		Assert.Contains("submitScore 3", p.Output);
		Assert.True(Play.Shown("Label_Win"));
		Assert.False(Play.Shown("Label_Lose"));
		Assert.Equal(2, Play.Pref("MaxLevel"));
		Assert.Contains("[android] showBanner", p.Output);

		p.Do("click Button_Next", "wait 1");
		Assert.Equal("3", Play.Text("Label_Target"));
		foreach (var (button, shows) in new[] { ("Button_Home", "Button_Play"), ("Button_Restart", "CarList"), ("Button_Shop", "Button_Start"), ("Button_Level", "ButtonLevel1") })
		{
			// A score of 0 on level 2 is a loss; each result button is tried from a fresh result
			// screen.
			p.Result(2, 0).Do("click " + button);
			Assert.True(Play.Shown(shows));
		}
	}

	[Fact]
	public void OldShopBuysWithGoldSelectsAndGivesVideoGold()
	{
		var p = new Play().Menu();
		PlayerPrefs.SetInt("Gold", 600);
		p.Do("load UIShop", "wait 1");
		Assert.True(Play.Shown("SpriteActive1"));
		Assert.False(Play.Shown("Button_Select1"));
		p.Do("click Button_Buy2");
		Assert.Equal(1, Play.Pref("PlayerUnlock2"));
		// 600 minus 100 left means the second car costs 500 in this shop.
		Assert.Equal(100, Play.Pref("Gold"));
		Assert.True(Play.Shown("Button_Select2"));
		p.Do("click Button_Select2");
		Assert.Equal(2, Play.Pref("CurPlayer"));
		Assert.True(Play.Shown("SpriteActive2"));
		Assert.True(Play.Shown("Button_Select1"));
		p.Do("click Button_Video");
		// As in the garage, the video adds 10 to 49 gold: 100 becomes 110 to 149.
		Assert.InRange(Play.Pref("Gold"), 110, 149);
	}

	[Fact]
	public void SoundIsMutedWhileLoadingAndRestoredAsAWhole()
	{
		var p = new Play().Do("wait 250");
		var sources = Play.Find("GameGlobalController").components.OfType<AudioSource>().ToList();
		// All 11 sources stay at volume 0 while loading.
		Assert.Equal(11, sources.Count);
		Assert.All(sources, s => Assert.Equal(0, s.volume));
		Object.Instantiate(Resources.Load("GameGlobalController"));
		// A second controller made from the same resource must not start the background music
		// again.
		Assert.Equal(1, p.Count("[audio] MusicBackground"));
		p.Menu().Do("click Button_Play");
		// Each source gets back its own volume, in component order, not one shared value.
		Assert.Equal(new[] { 0.2f, 1, 1, 1, 0.8f, 0.6f, 0.2f, 1, 1, 1, 1 }, sources.Select(s => s.volume));
		Assert.Contains("[audio] SFXButtonClick at volume 1", p.Output);
	}

	[Theory]
	[InlineData(SystemLanguage.Chinese, "English", new[] { "点击右边加速", "点击左边刹车", "复活", "关卡", "得分", "最高分", "胜利", "失败" })]
	[InlineData(SystemLanguage.English, "Chinese", new[] { "Tap right to speed up", "Tap left to brake", "Revive", "Level", "Score", "Best", "You Win", "You Lose" })]
	public void TextsAndTitleFollowTheSystemLanguage(SystemLanguage language, string otherTitle, string[] texts)
	{
		// The title object named for the system language must be shown and the other one hidden.
		var p = new Play(language: language).Menu();
		Assert.True(Play.Shown("UI Root", "Title/" + language));
		Assert.False(Play.Shown("UI Root", "Title/" + otherTitle));
		p.Race(1);
		var shown = new List<string> { Label("LabelIntro/Label_Tip 1"), Label("LabelIntro/Label_Tip 2") };
		p.Result(1, 0);
		foreach (string path in new[] { "Button_Video/Label", "Label_Level", "Label_Score", "Label_BestScore", "Label_Win", "Label_Lose" })
			shown.Add(Label(path));
		// The expected texts are listed in the same order as they are read: two intro tips, then
		// the six result labels.
		Assert.Equal(texts, shown);
	}

	static string Label(string path) { return Play.Find("UI Root").transform.Find(path).GetComponent<UILabel>().text; }

	[Fact]
	public void AnalyticsExampleSendsItsEvents()
	{
		var p = new Play().Do("load Example", "wait 1", "click StartLevel", "click FinishLevel");
		Assert.Contains("[umeng] start App Store", p.Output);
		Assert.Contains("[umeng] StartLevel your level name", p.Output);
		Assert.Contains("[umeng] FinishLevel your level name", p.Output);
	}
}
