/*
 * Plays whole rally and pickstar levels through the console player and checks what each element
 * does, how a level is lost, what restart puts back and which saves a win writes. The hero is
 * steered by aim, which waits frame by frame until the turning hero points the wanted way, then
 * taps. The tests therefore rest on frame counts picked for each level.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	static Transform hero => Play.find("Hero(Clone)").transform;
	/// <summary>
	/// Gives the angle of t.up clockwise from world up, in 0 to 360 degrees: up (1, 0) gives 90, up
	/// (0, -1) gives 180 and up (-1, 0) gives -90 + 360 = 270.
	/// </summary>
	static float facing(Transform t) => (float)((Math.Atan2(t.up.x, t.up.y) * 180 / Math.PI + 360) % 360);
	static int save(string key) => PlayerPrefs.GetInt(key);

	/// <summary>Waits until the standing hero faces the angle (clockwise from up), then taps.</summary>
	internal static void aim(Play p, float degrees)
	{
		// Gives up after 500 frames and taps anyway, so a wrong angle shows as a failed assert
		// later rather than a hang.
		for (int k = 0; k < 500 && Math.Abs(facing(hero) - degrees) > 0.5f; k++) p.run("wait 1");
		p.run("tap 0 0");
	}

	[Fact]
	public void rallyLevelOneIsWonWithOneTapAndOpensTheNext()
	{
		// Starts from the menu, opens the rally page, taps the level 1 slot at its position and
		// launches the hero with a tap.
		using var p = new Play().run("tap rallyButton", "tap -2.12 2.2", "tap 0 0", "wait 90");
		Assert.Equal(Play.game.score.ToString(), Play.find("score").GetComponent<UnityEngine.UI.Text>().text);
		// A rally win saves done, the score and the next rally level, and also opens pickstar
		// level 1.
		Assert.Equal((1, Play.game.score, 1, 1), (save("rally_done_1"), save("rally_levelScore_1"), save("rally_level_2"), save("star_level_1")));
		p.run("tap home_bt", "wait 1");
		Assert.Equal("RALLY", Play.find("titleObj").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("levelopen", Play.menu.arrLevels[1].skin.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void everyElementActsOnTheWayToTheExit()
	{
		using var p = new Play(toGame: true, location: 2).run("tap 0 0", "wait 8");
		var g = Play.game;
		Assert.Empty(g.arrDrag);
		// After 8 frames the drag item is used up and the vertical speed is 0.07.
		Assert.Equal(0.07f, g.speedY, 4);
		p.run("wait 18");
		Assert.Contains("sound um_zvuk", p.printed());
		Assert.InRange(hero.position.y, 0.85f, 0.95f);
		Assert.Equal(1, g.collectStars);
		// The key opened its own tiles and platforms only.
		Assert.Equal(new[] { 2 }, g.arrKeyDoor.Select(k => k.idKey));
		Assert.All(g.arrBlockTiles, b => Assert.Equal(2, b.idBlock));
		Assert.Equal(new[] { 0, 2 }, g.arrPlatID);
		Assert.Equal(new[] { 0 }, g.arrPlat2ID);
		aim(p, 92);
		p.run("wait 40");
		Assert.Contains("sound portal_zvuk", p.printed());
		// Precision 1 rounds both values to one decimal, so this checks the portal put the hero
		// near x = 2.2.
		Assert.Equal(2.17f, hero.position.x, 1);
		var enemy = g.arrEnemy[0].transform;
		bool walkedBack = false;
		for (int k = 0; k < 300; k++)
		{
			p.run("wait 1");
			// The enemy faces left when its up vector points along -x; it has to be seen walking
			// back left of x = 2.0.
			walkedBack |= enemy.up.x < -0.99f && enemy.position.x < 2.0f;
		}
		Assert.True(walkedBack, "the enemy turned at its far end and walked back");
		Assert.NotEmpty(g.arrArrow);
		aim(p, 0);
		p.run("wait 70");
		// Aiming straight up after the arrows appear reaches the exit.
		Assert.Equal((1, 1), (save("rally_done_2"), save("rally_level_3")));
	}

	[Fact]
	public void leavingTheScreenAnEnemyAndAnArrowLoseAndHomeOpensTheModesPage()
	{
		// The three cases are being caught by the enemy on level 3, hit by an arrow on level 4,
		// and flying down off the screen on level 1.
		foreach (var (level, wait) in new[] { (3, 150), (4, 340), (1, 1) })
		{
			using var p = new Play(toGame: true, location: level).run("wait " + wait);
			if (level == 1) aim(p, 180);
			p.run("wait 70");
			Assert.NotNull(Play.find("restart2_bt"));
			Assert.Null(Play.find("Hero(Clone)"));
			Assert.Contains("sound fail_zvuk", p.printed());
			Assert.Equal(1, Play.game.nOfDeath);
			if (level == 1)
			{
				p.run("tap home2_bt", "wait 1");
				Assert.Equal("RALLY", Play.find("titleObj").GetComponent<UnityEngine.UI.Text>().text);
			}
		}
	}

	[Fact]
	public void restartPutsTheLevelBackAsItBegan()
	{
		// Collects the star and key, waits for arrows, then loses by flying down so restart has a
		// changed level to reset.
		using var p = new Play(toGame: true, location: 2).run("tap 0 0", "wait 26", "wait 340");
		var g = Play.game;
		Assert.NotEmpty(g.arrArrow);
		aim(p, 180);
		p.run("wait 70", "tap restart2_bt");
		Assert.Equal((1, 1, 2, 17), (g.arrStar.Count, g.arrDrag.Count, g.arrKeyDoor.Count, g.arrBlockTiles.Count));
		// Sorting first checks which platform ids are back, not their order.
		Assert.Equal(new[] { 0, 1, 2 }, g.arrPlatID.OrderBy(x => x));
		Assert.Equal(new[] { 0, 1 }, g.arrPlat2ID.OrderBy(x => x));
		Assert.Empty(g.arrArrow);
		Assert.Null(Play.find("Arrow(Clone)"));
		Assert.Equal((10000, 0), (g.score, g.collectStars));
		Assert.Null(Play.find("restart2_bt"));
		// Rounded to two decimals, this is the hero's starting point on level 2.
		Assert.Equal((-1.8f, -4.1f), ((float)Math.Round(hero.position.x, 2), (float)Math.Round(hero.position.y, 2)));
	}

	[Fact]
	public void pickstarExitWaitsForEveryStarAndSavesStarKeys()
	{
		// In pickstar mode the uncollected star keeps the exit shut, so the hero flies on past it.
		using var p = new Play(toGame: true, isStar: true, location: 1).run("tap 0 0", "wait 45");
		Assert.DoesNotContain("final_zvuk", p.printed());
		Assert.True(hero.position.y > 0.9f, "the hero flew past the exit");
		aim(p, 180);
		p.run("wait 80");
		// Pickstar wins save under star_ keys and leave the rally keys at zero.
		Assert.Equal((1, 1, 0), (save("star_done_1"), save("star_level_2"), save("rally_done_1")));
		Assert.True(save("star_levelScore_1") > 0);
	}

	[Fact]
	public void aWinUnlocksTheNextLevelWithinItsModeAndRallyOpensPickstar()
	{
		// Each row is a level, a mode, a key and its value after the win. Rally level 48 unlocks
		// no 49. A rally 24 win opens pickstar 24 but a rally 25 win opens no pickstar 25.
		// Pickstar 24 unlocks no 25.
		foreach (var (level, isStar, key, value) in new[] { (48, false, "rally_level_49", 0), (24, false, "star_level_24", 1), (25, false, "star_level_25", 0), (24, true, "star_level_25", 0) })
		{
			using var p = new Play(toGame: true, isStar: isStar, location: level).run("tap 0 0", "wait 150");
			Assert.True(save((isStar ? "star_done_" : "rally_done_") + level) == 1, "won " + level);
			Assert.True(save(key) == value, level + " " + key);
		}
	}

	[Fact]
	public void toGameStartsTheGameWithoutTheMenu()
	{
		using var p = new Play(toGame: true, isStar: true, location: 3).run("wait 1");
		Assert.Null(Play.find("Menu"));
		Assert.Equal((3, true, false), (Play.game.levelID, Play.game.starMode, Play.game.rallyMode));
	}
}
