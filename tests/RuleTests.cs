/*
 * Drives the game through a scripted Play session and checks game rules by their visible effects:
 * speed values, shown or hidden UI, saved PlayerPrefs, audio lines in the output and pending
 * invokes. Each test starts a fresh Play from the menu and steps it with text commands, so a rule
 * is checked only by what the player or the save data would see.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void TouchesSetTheSpeedWithinItsBoundsAndBrakingFastLeavesSkidMarksForASecond()
	{
		// The touch at 900 is expected to hold the speed at its 2.5 upper bound, and NoRivals
		// keeps rival cars from affecting it.
		var p = new Play().Menu().Race(1).Do("touch 900 900").NoRivals().Do("wait 50");
		Assert.Equal(2.5f, Play.Speed(), 3);
		p.Do("touch 900 100");
		// A touch at 100 right after fast driving brakes: speed falls only to 2.44 on this step,
		// and the brake light and brake sound appear at once.
		Assert.Equal(2.44f, Play.Speed(), 3);
		Assert.True(Play.Shown("Car1", "BrakeLight"));
		Assert.Contains("[audio] SFXBrake", p.Output);
		p.Do("wait 30");
		// Skid marks need some braking time, so they are checked only after 30 more waits.
		Assert.NotEmpty(Engine.All<BrakeMark>());
		p.Do("release", "wait 50");
		// Releasing returns speed to 1 within 50 waits, and the skid marks are gone again.
		Assert.Equal(1f, Play.Speed(), 3);
		Assert.Empty(Engine.All<BrakeMark>());
		Assert.False(Play.Shown("Car1", "BrakeLight"));

		// Braking from speed 1 bottoms out at 0.4 and leaves no skid marks, because the car was
		// not going fast.
		p.Do("touch 100", "wait 50");
		Assert.Equal(0.4f, Play.Speed(), 3);
		Assert.Empty(Engine.All<BrakeMark>());
		p.Do("touch 900", "wait 50", "release", "wait 60");
		Assert.Equal(1f, Play.Speed(), 3);
	}

	[Fact]
	public void TheWinSpritePlaysOnceOnTheLapThatReachesTheTarget()
	{
		var p = new Play().Menu().Race(1).Do("touch 900").NoRivals();
		// Level 1 expects its win on the second lap: the sprite stays idle at score 1, plays
		// forward at 2, and the completion sound is not repeated at 3.
		p.Until(() => Play.Text("Label_Score") == "1");
		Assert.Equal("idle", Play.Played("Sprite_Win"));
		p.Until(() => Play.Text("Label_Score") == "2");
		Assert.Equal("forward", Play.Played("Sprite_Win"));
		Assert.Equal(1, p.Count("SFXCompleteMission"));
		p.Until(() => Play.Text("Label_Score") == "3");
		Assert.Equal(1, p.Count("SFXCompleteMission"));
		Assert.Equal(1, p.Count("SFXSuccessSuper"));
	}

	[Fact]
	public void TheCameraShakeSwingsAndShrinksBackToRest()
	{
		var p = new Play().Menu().Race(1);
		GameScene._Instance.GetComponent<CameraEffect>().startShake(4, 0.1f);
		var x = new List<float>();
		for (int i = 0; i < 4; i++)
		{
			p.Do("wait 1");
			// Positions are rounded to 3 decimals so float noise cannot break the exact comparison
			// below.
			x.Add(System.MathF.Round(Play.Find("Main Camera").transform.position.x, 3));
		}
		// Each step reverses the sign and shrinks the size of the offset, 0.3, 0.2, 0.1, reaching
		// rest at 0 on the fourth step.
		Assert.Equal(new[] { -0.3f, 0.2f, -0.1f, 0 }, x);
	}

	[Fact]
	public void ALevelBringsExactlyItsRivalsAllDifferentThenStops()
	{
		var p = new Play().Menu().Race(25).Do("touch 900");
		GameScene._Instance._IsGameOver = true;
		p.Do("wait 4100");
		List<Enemy> rivals = Engine.All<Enemy>();
		Assert.Equal(3, rivals.Count);
		Assert.Equal(3, rivals.Select(r => (r.transform.position.x, r.transform.position.z)).Distinct().Count());
		// No SpawnEnemy call is still queued, so level 25 stops at exactly its 3 rivals.
		Assert.DoesNotContain(Engine.invokes, c => c.method == "SpawnEnemy");
	}

	[Fact]
	public void ResultKeepsABetterBestAndUnlocksOnlyFromTheNewestLevel()
	{
		var p = new Play().Menu();
		PlayerPrefs.SetInt("MaxLevel", 5);
		PlayerPrefs.SetInt("BestScore3", 9);
		// Score 4 is below the stored best of 9, so the best is kept and no new-best label or
		// score submit happens.
		p.Result(3, 4);
		Assert.Equal(9, Play.Pref("BestScore3"));
		Assert.False(Play.Shown("Label_NewBest"));
		Assert.DoesNotContain("submitScore", p.Output);
		Assert.True(Play.Shown("Label_Win"));
		Assert.Equal(5, Play.Pref("MaxLevel"));
		Assert.True(Play.Shown("Button_Next"));

		// A loss on level 3 still shows Next because MaxLevel 5 already opens level 4.
		p.Result(3, 1);
		Assert.True(Play.Shown("Label_Lose"));
		Assert.True(Play.Shown("Button_Next"));
		// A loss on the newest level 5 hides Next and leaves MaxLevel at 5.
		p.Result(5, 1);
		Assert.False(Play.Shown("Button_Next"));
		Assert.Equal(5, Play.Pref("MaxLevel"));

		PlayerPrefs.SetInt("MaxLevel", 90);
		// Level 90 is won but has no Next button.
		p.Result(90, 99);
		Assert.True(Play.Shown("Label_Win"));
		Assert.False(Play.Shown("Button_Next"));
	}

	[Fact]
	public void ReviveKeepsTheScoreOnceAndIsOfferedOncePerRun()
	{
		var p = new Play().Menu().Result(1, 1).Do("click Button_Video", "wait 1");
		Assert.Equal("1", Play.Text("Label_Score"));
		// After the revive the score of 1 carries into the next result, and the video revive is
		// not offered a second time.
		p.Do("touch 900", "wait 60").Crash().Do("wait 51");
		Assert.Equal("1", Play.Text("Label_ScoreNum"));
		Assert.False(Play.Shown("Button_Video"));
		p.Do("click Button_Restart", "wait 1");
		Assert.Equal("0", Play.Text("Label_Score"));
	}

	[Fact]
	public void AnInterstitialShowsOnEveryFifthResultUntilAdsAreBought()
	{
		var p = new Play().Menu();
		var shown = new List<bool>();
		for (int i = 0; i < 7; i++)
		{
			int before = p.Count("showInterstitial at 102");
			shown.Add(p.Result(1, 0).Count("showInterstitial at 102") > before);
		}
		// Interstitials appear on the 2nd and 7th results, five apart.
		Assert.Equal(new[] { false, true, false, false, false, false, true }, shown);

		// onPaymentSuccess is non-public, so it is called through reflection with item 2;
		// afterwards five results bring no banner or interstitial.
		typeof(UI_Result).GetMethod("onPaymentSuccess", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(Play.Find("UI_Result").GetComponent<UI_Result>(), new object[] { 2, "" });
		int banners = p.Count("showBanner"), interstitials = p.Count("showInterstitial");
		for (int i = 0; i < 5; i++)
			p.Result(1, 0);
		Assert.Equal(banners, p.Count("showBanner"));
		Assert.Equal(interstitials, p.Count("showInterstitial"));
	}

	[Fact]
	public void NotEnoughGoldOffersTheVideoAndChangesNothing()
	{
		var p = new Play().Menu();
		PlayerPrefs.SetInt("Gold", 149);
		// With 149 gold the unlock fails: the video button animates and the unlock button stays.
		p.Do("click Button_Play", "drag -800", "click Button_Unlock");
		Assert.Equal("forward", Play.Played("Button_Video"));
		Assert.True(Play.Shown("Button_Unlock"));
		p.Do("load UIShop", "wait 1", "click Button_Buy2");
		Assert.True(Play.Shown("Button_Buy2"));
		Assert.Equal(0, Play.Pref("PlayerUnlock2"));
		Assert.Equal(149, Play.Pref("Gold"));
	}

	[Theory]
	[InlineData("1", new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 })]
	[InlineData("13", new[] { 1, 3 })]
	public void APaidPurchaseUnlocksItsCars(string item, int[] unlocked)
	{
		new Play().Menu().Do("click Button_Play", "wait 1");
		Play.Find("UI Root").GetComponent<UI_Select>().onPaymentSuccess(item);
		for (int car = 1; car <= 10; car++)
		{
			Assert.Equal(unlocked.Contains(car) ? 1 : 0, Play.Pref("PlayerUnlock" + car));
			// Unlocked cars get sprite alpha 0.01 and locked ones alpha 1. Item 1 unlocks all ten
			// cars, and item 13 unlocks only cars 1 and 3.
			Assert.Equal(unlocked.Contains(car) ? 0.01f : 1, Play.Find("Sprite" + car).GetComponent<UISprite>().color.a);
		}
	}

	[Fact]
	public void LevelLocksTrophiesAndOpeningPageFollowMaxLevel()
	{
		var p = new Play().Menu();
		PlayerPrefs.SetInt("MaxLevel", 0);
		p.Do("load UILevel", "wait 1");
		Assert.All(Enumerable.Range(1, 90), n => Assert.True(Play.Shown("ButtonLevel" + n, "SpriteLock")));
		Assert.Equal(0, Play.Find("ScrollView").transform.localPosition.x);
		p.Do("click ButtonLevel1", "wait 1");
		Assert.True(Play.Shown("ButtonLevel1"));
		// A locked level does not start when clicked.
		Assert.DoesNotContain("StartLevel", p.Output);

		PlayerPrefs.SetInt("MaxLevel", 31);
		p.Do("load UILevel", "wait 1");
		Assert.All(Enumerable.Range(1, 30), n => Assert.True(Play.Shown("ButtonLevel" + n, "SpriteTrophy")));
		Assert.False(Play.Shown("ButtonLevel31", "SpriteTrophy"));
		Assert.False(Play.Shown("ButtonLevel31", "SpriteLock"));
		Assert.True(Play.Shown("ButtonLevel32", "SpriteLock"));
		// With MaxLevel 31, levels 1 to 30 show trophies, 31 is open, and the scroll view opens at
		// x -2560 instead of 0.
		Assert.Equal(-2560, Play.Find("ScrollView").transform.localPosition.x);
	}
}
