/*
 * Checks start-up and the menu through the console player: the first launch's saves and services,
 * the music, the reported total score, the drifting background, the mode pages and swiping between
 * them, and tapping a slot into a game. Saves are set up with Play.prefs before launch. Slots are
 * found by id in Menu.arrLevels and tapped at their world position. Page positions are compared
 * with multiples of Main.rCornerX.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string sprite(GameObject o) => o.GetComponent<SpriteRenderer>().sprite.name;
	static string text(GameObject o) => o.GetComponent<UnityEngine.UI.Text>().text;
	static LevelSlot slot(int id) => Play.menu.arrLevels.First(s => s.id == id);
	/// <summary>
	/// Builds a tap command at the slot's world position, read when the command is built, so it is
	/// taken after any swipe.
	/// </summary>
	static string tapSlot(int id) => $"tap {slot(id).skin.transform.position.x} {slot(id).skin.transform.position.y}";

	[Fact]
	public void launchMakesServicesAndFirstSavesOnceThenOpensMenu()
	{
		// Deleting the new temp file makes the launch start with no saves file at all.
		var file = Path.GetTempFileName();
		File.Delete(file);
		using (var p = new Play(prefs: file, wait: 3))
		{
			// After the three launch frames the services are not made yet; two more frames bring
			// them and the menu.
			Assert.Null(Play.find("SFX"));
			p.run("wait 2");
			Assert.NotNull(Play.find("Menu"));
			Assert.All(new[] { "SFX", "Music", "gameAds", "googleS" }, n => Assert.NotNull(Play.find(n)));
			Assert.Equal((1, 1, 1, 0), (PlayerPrefs.GetInt("gameEx_07"), PlayerPrefs.GetInt("rally_level_1"), PlayerPrefs.GetInt("ratedGame"), PlayerPrefs.GetInt("rally_level_2")));
			PlayerPrefs.SetInt("rally_level_2", 1);
			// One more frame before the launch ends, so the value set here is what the second
			// launch reads from the file.
			p.run("wait 1");
		}
		using (new Play(prefs: file))
			Assert.Equal(1, PlayerPrefs.GetInt("rally_level_2"));
	}

	[Fact]
	public void musicMovesToTheNextTrackAndButtonsClick()
	{
		using var p = new Play().run("wait 1");
		// Reads the number of the track that started, from the printed music line.
		int n = int.Parse(Regex.Match(p.printed(), @"music musicGame(\d)").Groups[1].Value);
		// Waits (20 + 10n) × 30 frames: for n = 2 that is 1200 frames, after which track 3 plays;
		// for n = 3 the next is 3 % 3 + 1 = 1.
		p.run("wait " + (20 + 10 * n) * 30);
		Assert.Contains("music musicGame" + (n % 3 + 1), p.printed());
		p.run("tap rallyButton");
		Assert.Contains("sound ui_buttonhover", p.printed());
		// Removed music stays off: the pending track change is cancelled with it.
		Play.find("Music").GetComponent<Music>().removeMusic();
		Assert.DoesNotContain("music musicGame", p.run("wait 3000").printed());
	}

	[Fact]
	public void totalScoreAndAchievementCountOnlyUnlockedLevelsAndMetTargets()
	{
		// Unlocks rally levels 1 to 30 at 6000 each and pickstar 1 at 500, making 180000 + 500 =
		// 180500. Level 31's 100 is left out because it is not unlocked.
		var saves = Enumerable.Range(1, 30).SelectMany(i => new[] { ("rally_level_" + i, 1), ("rally_levelScore_" + i, 6000) })
			.Append(("star_level_1", 1)).Append(("star_levelScore_1", 500)).Append(("rally_levelScore_31", 100)).ToArray();
		using (var p = new Play(prefs: Play.prefs(saves)).run("wait 1"))
		{
			var s = p.printed();
			Assert.Contains("leaderboard leaderboard_total_score score 180500", s);
			Assert.Contains("achievement achievement_3", s);
		}
		// Drops level 1's rally entries, though its unlock comes back from the first-run saves. No
		// achievement line is printed then.
		using (var p = new Play(prefs: Play.prefs(saves.Skip(2).ToArray())).run("wait 1"))
			Assert.DoesNotContain("achievement", p.printed());
	}

	[Fact]
	public void backgroundDriftsWrapsAndIsPushedAwayFromAPress()
	{
		using var p = new Play().run("wait 2");
		var m = Play.menu;
		// Ranges, because the counts are random within them.
		Assert.InRange(m.arrBubbles.Count, 3, 9);
		Assert.InRange(m.arrParticles.Count, 30, 59);
		var t = m.arrParticlesT[0];
		// The camera's view reaches y = 5 at the top, so 5.05 is just past it.
		t.position = new Vector2(0, 5.05f);
		p.run("wait 1");
		Assert.True(t.position.y < -4.5f, "a particle past the top comes back at the bottom");
		var start = (Vector2)t.position;
		// Presses 0.3 right of the particle, then releases far off, so the push comes from the
		// press point.
		p.run($"press {start.x + 0.3f} {start.y}", "release 2 -4.9", "wait 5");
		Assert.True(t.position.x < start.x - 0.05f, "pushed away from the press");
		Assert.True(m.arrParticlesS[0].goMode);
		p.run("wait 400");
		Assert.False(m.arrParticlesS[0].goMode);
		// The push ends within 400 frames and the particle slows back to a drift.
		Assert.True(m.arrParticlesS[0].speed < 0.05f);
	}

	[Fact]
	public void rallyPageShowsTargetsAndStatesAndSwipesBetweenPages()
	{
		using var p = new Play(prefs: Play.prefs(("rally_level_2", 1), ("rally_levelScore_1", 1500), ("rally_levelScore_2", 1000))).run("tap rallyButton");
		Assert.Equal("RALLY", text(Play.find("titleObj")));
		Assert.Equal(48, Play.menu.arrLevels.Count(s => s.skin.activeInHierarchy));
		Assert.Equal(("leveldone", "levelopen", "levellock"), (sprite(slot(1).skin), sprite(slot(2).skin), sprite(slot(3).skin)));
		// Clears the earlier output so only the look lines below are matched.
		p.printed();
		// A slot's text is its id and, under it, the target score: slot 2 needs 5800.
		Assert.Contains("(-1.28, 2.20) text=\"2\\n5800\"", p.run("look AnyText(Clone)").printed());
		// A leftward swipe moves the Levels row one page, 2 × rCornerX, to the left.
		p.run("press 1 0", "move -1 0", "release -1 0", "wait 10");
		Assert.Equal(-2 * Main.rCornerX, Play.pos("Levels").x, 3);
		Assert.Equal(("pointlevel", "pointlevelactive"), (sprite(Play.find("pointLevel1")), sprite(Play.find("pointLevel2"))));
		// Page two starts at slot 25, placed where slot 1 is on page one.
		Assert.Contains("(-2.13, 2.20) text=\"25\\n1700\"", p.run("look AnyText(Clone)").printed());
		p.run("press -1 0", "release 1 0", "wait 10");
		Assert.Equal(0, Play.pos("Levels").x, 3);
		Assert.Equal("pointlevelactive", sprite(Play.find("pointLevel1")));
		// A steep release snaps to the nearer page.
		p.run("press 2 -2", "move -1.5 2", "release -1.5 2", "wait 10");
		Assert.Equal(-2 * Main.rCornerX, Play.pos("Levels").x, 3);
		p.run("tap backButton");
		// Back hides the slots and shows the mode buttons; Escape does the same from a mode page.
		Assert.True(Play.find("rallyButton") != null && !slot(1).skin.activeInHierarchy);
		p.run("tap rallyButton", "key Escape");
		Assert.NotNull(Play.find("rallyButton"));
	}

	[Fact]
	public void pickstarPageIsDimmedUntilUnlockedAndShowsItsTargetsAndSoon()
	{
		using (new Play().run("wait 1"))
			Assert.Equal(0.7f, Play.find("starButton").GetComponent<SpriteRenderer>().color.a);
		using var p = new Play(prefs: Play.prefs(("star_level_1", 1))).run("wait 1");
		Assert.Equal(1f, Play.find("starButton").GetComponent<SpriteRenderer>().color.a);
		p.run("tap starButton");
		Assert.Equal("PICKSTAR", text(Play.find("titleObj")));
		Assert.Equal(("levelopen", "levellock"), (sprite(slot(1).skin), sprite(slot(2).skin)));
		Assert.Contains("(-2.13, 2.20) text=\"1\\n2893\"", p.run("look AnyText(Clone)").printed());
		// The soon sign sits one page to the right of the pickstar slots.
		Assert.Equal(2 * Main.rCornerX, Play.pos("soon").x, 3);
	}

	[Fact]
	public void survivalAndOneSideShowOnlyThePlaceholder()
	{
		using var p = new Play();
		foreach (var (button, title) in new[] { ("lostButton", "SURVIVAL"), ("onesideButton", "ONE SIDE") })
		{
			p.run("tap " + button);
			Assert.Equal(title, text(Play.find("titleObj")));
			Assert.NotNull(Play.find("soon2"));
			Assert.Null(Play.find("pointLevel1"));
			Assert.DoesNotContain(Play.menu.arrLevels, s => s.skin.activeInHierarchy);
			p.run("tap backButton");
		}
		Assert.Null(Play.find("soon2"));
	}

	[Fact]
	public void leaderboardAndAchievementButtonsOpenTheServiceScreens()
	{
		using var p = new Play().run("tap highButton", "tap achButton");
		var s = p.printed();
		Assert.Contains("leaderboard screen", s);
		Assert.Contains("achievements screen", s);
	}

	[Fact]
	public void aPressedButtonShrinksUntilReleased()
	{
		using var p = new Play().run("wait 1", "press 0 1.2");
		var button = Play.find("rallyButton").transform;
		// A button under a held press shrinks to 0.95 and regrows on release.
		Assert.Equal(0.95f, button.localScale.x);
		p.run("release 0 1.2");
		Assert.Equal(1f, button.localScale.x);
	}

	[Fact]
	public void anUnlockedSlotOpensItsLevelInThePagesMode()
	{
		using var p = new Play(prefs: Play.prefs(("star_level_1", 1))).run("tap starButton");
		p.run(tapSlot(1), "wait 1");
		Assert.NotNull(Play.find("mainScript"));
		// Game mode 2 is pickstar here; the rally launch below gives 1.
		Assert.Equal((1, 2), (Main.location, Main.gameMode));
		// A finger that drifts two pixels right before release still taps a slot on page two.
		using var q = new Play(prefs: Play.prefs(("rally_level_25", 1))).run("tap rallyButton", "press 1 0", "release -1 0", "wait 10");
		var (x, y) = (slot(25).skin.transform.position.x, slot(25).skin.transform.position.y);
		// With 2 × 5 / 960 world units a pixel, 0.02 units is about 1.9 pixels.
		q.run($"press {x} {y}", $"release {x + 0.02f} {y}", "wait 1");
		Assert.Equal((25, 1), (Main.location, Main.gameMode));
	}

	[Fact]
	public void lockedSlotsPickstarIdsOver24AndTapsWhileSnappingOpenNothing()
	{
		using var p = new Play(prefs: Play.prefs(("star_level_25", 1), ("star_level_1", 1))).run("tap rallyButton");
		// Slot 2 is locked, since rally_level_2 is not saved.
		p.run(tapSlot(2), "wait 1");
		Assert.Null(Play.find("mainScript"));
		// Tapping during the snap back to page one opens nothing, though slot 1 is unlocked.
		p.run("press 2 0", "release 1 0", tapSlot(1), "wait 1");
		Assert.Null(Play.find("mainScript"));
		// Pickstar slot 25 opens nothing even with star_level_25 saved.
		p.run("tap backButton", "tap starButton", "press 1 0", "release -1 0", "wait 10", tapSlot(25), "wait 1");
		Assert.Null(Play.find("mainScript"));
	}

	[Fact]
	public void comingBackFromAGameReopensTheModesPageOnItsPage()
	{
		using var p = new Play(prefs: Play.prefs(("rally_level_25", 1))).run("tap rallyButton", "press 1 0", "release -1 0", "wait 10");
		// Opens level 25 from page two, launches, and leaves through home2_bt on the lose screen.
		p.run(tapSlot(25), "wait 46", "tap 0 0", "wait 60", "tap home2_bt", "wait 1");
		Assert.Equal("RALLY", text(Play.find("titleObj")));
		Assert.Equal(-2 * Main.rCornerX, Play.pos("Levels").x, 3);
		Assert.Equal("pointlevelactive", sprite(Play.find("pointLevel2")));
	}
}
