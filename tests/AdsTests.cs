/*
 * Plays rally level 1 through the console player to check the ad and rating flows. Deaths and play
 * time bring an ad that pauses the game behind the gameAds cover. When no ad is ready, the cover
 * stays up for a fixed number of frames. Every third win shows a rating panel.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests
{
	static bool cover => Play.find("gameAds").GetComponent<SpriteRenderer>().enabled;

	/// <summary>Rally level 1: flying down loses off the screen.</summary>
	static void die(Play p)
	{
		GameTests.aim(p, 180);
		p.run("wait 70");
	}

	/// <summary>
	/// Makes three losses with restarts between them, leaving the fourth restart to the caller so
	/// it can set things up first; the printed text is cleared.
	/// </summary>
	static Play diedThrice()
	{
		var p = new Play(toGame: true, location: 1).run("wait 1");
		die(p);
		p.run("tap restart2_bt");
		die(p);
		p.run("tap restart2_bt");
		die(p);
		p.printed();
		return p;
	}

	[Fact]
	public void threeDeathsOrAMinuteOfPlayBringAnAdThatPausesThenResumes()
	{
		using var p = diedThrice().run("tap restart2_bt");
		var g = Play.game;
		Assert.Contains("ad video", p.printed());
		Assert.True(g.pauseForADS && cover);
		// Once the ad shows, the death count and the ad timer are both back at zero.
		Assert.Equal((0, 0), (g.nOfDeath, g.timeAds));
		var at = Play.pos("Hero(Clone)");
		// A tap while the ad pauses the game leaves the hero where it was.
		p.run("tap 0 0", "wait 2");
		Assert.Equal(at, Play.pos("Hero(Clone)"));
		p.run("wait 1");
		Assert.False(g.pauseForADS || cover);

		// After 1800 frames of play, a single death is enough for the rewarded ad.
		p.run("wait 1800");
		die(p);
		p.run("tap restart2_bt");
		Assert.Contains("ad rewardedVideo", p.printed());
	}

	[Fact]
	public void withNoAdReadyTheCoverPausesTheGameFor60Frames()
	{
		using var p = diedThrice();
		Advertisement.ready = false;
		p.run("tap restart2_bt");
		var g = Play.game;
		Assert.True(g.pauseForADS && g.ADSfail && cover);
		p.run("wait 59");
		Assert.True(g.pauseForADS);
		p.run("wait 2");
		Assert.False(g.pauseForADS || g.ADSfail || cover);
	}

	[Fact]
	public void everyThirdWinAsksForARatingUntilGivenOrDeclined()
	{
		using var p = new Play(toGame: true, location: 1);
		// Wins level 1 three times, with a restart between the wins.
		void winThrice() => p.run("tap 0 0", "wait 90", "tap restart_bt", "tap 0 0", "wait 90", "tap restart_bt", "tap 0 0", "wait 90");
		winThrice();
		Assert.NotNull(Play.find("tabRate1_bt"));
		Assert.True(Play.game.pauseForADS);
		p.run("tap restart_bt");
		Assert.NotNull(Play.find("restart_bt"));
		p.run("tap tabRate2_bt");
		Assert.Null(Play.find("tabRate1_bt"));
		Assert.False(Play.game.pauseForADS);
		Assert.Equal(1, PlayerPrefs.GetInt("ratedGame"));
		p.run("tap restart_bt");
		winThrice();
		p.run("tap tabRate3_bt");
		Assert.Equal(2, PlayerPrefs.GetInt("ratedGame"));
		p.run("tap restart_bt");
		winThrice();
		Assert.Null(Play.find("tabRate1_bt"));
		Assert.DoesNotContain("open url", p.printed());

		// winThrice still calls p.run, but commands go to the static console player, which this
		// launch has restarted.
		using var yes = new Play(toGame: true, location: 1);
		winThrice();
		yes.run("tap tabRate1_bt");
		Assert.Contains("open url", yes.printed());
		Assert.Equal(2, PlayerPrefs.GetInt("ratedGame"));
	}
}
