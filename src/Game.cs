using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one level of the Game scene: the hero spins on its start until a tap launches it, flies
/// until a platform stops it, and wins through the exit or loses off screen, to an enemy or an
/// arrow.
/// </summary>
public class Game : DataGame {

	/// <summary>
	/// Order matters as in Menu: Main and the sides are set before initLevel, which places every
	/// object from leftSideC and downSideC.
	/// </summary>
	void Start () {
		Main.initMain ();
		initSound ();
		_ads = GameObject.Find ("gameAds").GetComponent<AdsGame> ();
		_ads.setLINK (this);

		upSide = Main.upCornerY;
		downSide = Main.downCornerY;
		leftSide = Main.lCornerX;
		rightSide = Main.rCornerX;
		leftSideC = -2.7f;
		downSideC = Main.downCornerY;

		levelID = Main.location;
		rallyMode = Main.gameMode == 1;
		starMode = Main.gameMode == 2;
		timeAds = Main.timeAds;
		nOfDeath = Main.nOfDeath;
		speedArrow = 0.06f;

		hero = Instantiate (Resources.Load ("obj/Hero")) as GameObject;
		heroT = hero.transform;
		_tabDefObj = Instantiate (Resources.Load ("obj/UI/tabDef")) as GameObject;
		_tabDef = _tabDefObj.GetComponent<TabDef> ();
		_tabDef.init ();
		_tabDef.setLINK (this);
		_tabWinObj = Instantiate (Resources.Load ("obj/UI/tabWin")) as GameObject;
		_tabWin = _tabWinObj.GetComponent<TabWin> ();
		_tabWin.init ();
		_tabWin.setLINK (this);

		// Both modes play the same level files.
		initLevel (levelID);
		allStars = arrStar.Count;
		startOver ();
	}

	/// <summary>
	/// Puts the hero on the centre of its start cell, facing startR, full size and colour, and
	/// starts the score, stars, teleports and lost state over.
	/// </summary>
	void startOver(){
		setExactPos (hero, leftSideC + cellSize * startX - cellSize2, downSideC + cellSize * startY - cellSize2);
		heroT.localRotation = Quaternion.Euler (new Vector3 (0, 0, -startR));
		heroT.localScale = new Vector3 (1, 1, 1);
		hero.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		hero.SetActive (true);
		goMove = false;
		speed = speed_const;
		score = 10000;
		collectStars = 0;
		canUseTeleport = true;
		canUseTeleportTime = 0;
		pauseMode = false;
	}

	/// <summary>
	/// Nothing moves while paused for an ad or the rating panel; a failed ad times out after 60
	/// frames.
	/// </summary>
	void Update(){
		if (pauseForADS) {
			if (ADSfail && (ADSfail_time += 1) > 60) {
				pauseForADS = false;
				ADSfail = false;
				_ads.skin.GetComponent<SpriteRenderer> ().enabled = false;
			}
			return;
		}
		if (pauseMode) {
			return;
		}
		timeAds++;
		if (score > 0) {
			score--;
		}
		if (!canUseTeleport && (canUseTeleportTime += 1) >= 20) {
			canUseTeleport = true;
			canUseTeleportTime = 0;
		}
		for (int k = 0; k < arrEnemy.Count; k++) {
			arrEnemy [k].go ();
		}
		for (int k = 0; k < arrEnemy2.Count; k++) {
			arrEnemy2 [k].doAction ();
		}
		for (int k = 0; k < arrArrow.Count; k++) {
			arrArrow [k].skin.transform.Translate (0, speedArrow, 0);
		}
		for (int k = 0; k < arrDrag.Count; k++) {
			pulse (arrDrag [k]);
		}

		if (goMove) {
			// Three small steps a frame, as ToPortal moves.
			for (int k = 0; k <= 2 && goMove && !pauseMode; k++) {
				stepHero ();
				touch ();
			}
		} else if (Input.GetMouseButtonDown (0)) {
			speedX = heroT.up.x * speed;
			speedY = heroT.up.y * speed;
			goMove = true;
			playS ("bt_zvuk");
		} else {
			heroT.Rotate (Vector3.forward, -4);
			touch ();
		}
	}

	void pulse(SpeedDrag d){
		d.myScale += d.goUp ? 0.01f : -0.01f;
		if (d.myScale >= 1.1f) {
			d.goUp = false;
		} else if (d.myScale <= 0.9f) {
			d.goUp = true;
		}
		d.transform.localScale = new Vector3 (d.myScale, d.myScale, 1);
	}

	/// <summary>
	/// A step that would cross a platform's line is not taken: the hero stops on its side. Off
	/// screen loses.
	/// </summary>
	void stepHero(){
		vpos1 = heroT.position;
		vpos2 = new Vector2 (vpos1.x + speedX, vpos1.y + speedY);
		for (int k = 0; k < ratePlat; k++) {
			if (vpos1.x >= arrPlatS [k] && vpos1.x <= arrPlatF [k] && (vpos1.y - arrPlatY [k]) * (vpos2.y - arrPlatY [k]) <= 0) {
				stopHero ();
				return;
			}
		}
		for (int k = 0; k < ratePlat2; k++) {
			if (vpos1.y >= arrPlat2S [k] && vpos1.y <= arrPlat2F [k] && (vpos1.x - arrPlat2X [k]) * (vpos2.x - arrPlat2X [k]) <= 0) {
				stopHero ();
				return;
			}
		}
		heroT.position = vpos2;
		if (vpos2.x < leftSide || vpos2.x > rightSide || vpos2.y > upSide || vpos2.y < downSide) {
			lose ();
		}
	}

	void stopHero(){
		goMove = false;
		speed = speed_const;
		playS ("um_zvuk");
	}

	bool near(Vector2 p){
		return Vector2.Distance (heroT.position, p) < cellSize;
	}

	/// <summary>
	/// What the hero reaches where it stands: enemies and arrows lose; stars, capsules, keys,
	/// teleports and the exit act.
	/// </summary>
	void touch(){
		if (pauseMode) {
			return;
		}
		for (int k = 0; k < arrEnemy.Count; k++) {
			if (near (arrEnemy [k].transform.position)) {
				lose ();
				return;
			}
		}
		for (int k = 0; k < arrArrow.Count; k++) {
			if (near (arrArrow [k].skin.transform.position)) {
				lose ();
				return;
			}
		}
		for (int k = arrStar.Count - 1; k >= 0; k--) {
			if (near (arrStar [k].pos)) {
				arrStar [k].free ();
				arrStar.RemoveAt (k);
				collectStars++;
				score += 100;
				playS (collectStars == allStars ? "fullLevel_zvuk" : "star_zvuk");
			}
		}
		for (int k = arrDrag.Count - 1; k >= 0; k--) {
			if (near (arrDrag [k].pos)) {
				arrDrag [k].free ();
				arrDrag.RemoveAt (k);
				speed *= 2;
				speedX *= 2;
				speedY *= 2;
				playS ("dragCatch");
			}
		}
		for (int k = arrKeyDoor.Count - 1; k >= 0; k--) {
			if (near (arrKeyDoor [k].pos)) {
				arrKeyDoor [k].free ();
				openDoor (arrKeyDoor [k].idKey);
				arrKeyDoor.RemoveAt (k);
			}
		}
		if (canUseTeleport) {
			for (int k = 0; k < arrTeleport.Count; k++) {
				if (near (arrTeleport [k].pos)) {
					for (int k2 = 0; k2 < arrTeleport.Count; k2++) {
						if (arrTeleport [k2].id == arrTeleport [k].target) {
							setExactPos (hero, arrTeleport [k2].pos.x, arrTeleport [k2].pos.y);
							canUseTeleport = false;
							playS ("portal_zvuk");
							break;
						}
					}
					break;
				}
			}
		}
		// The exit sprite stands half a cell lower-left of finishPoint; pickstar needs every star.
		if (near (exitPointT.position) && (!starMode || collectStars == allStars)) {
			goMove = false;
			pauseMode = true;
			playS ("final_zvuk");
			ns = new GameObject ();
			ns.AddComponent<ToPortal> ().init (hero, finishPoint, exitPointT);
		}
	}

	/// <summary>
	/// Removes the locked tiles with this id and their platform entries from both lists.
	/// </summary>
	void openDoor(int id){
		for (int k = arrBlockTiles.Count - 1; k >= 0; k--) {
			if (arrBlockTiles [k].idBlock == id) {
				Destroy (arrBlockTiles [k].gameObject);
				arrBlockTiles.RemoveAt (k);
			}
		}
		dropPlat (arrPlatS, arrPlatF, arrPlatY, arrPlatID, id);
		dropPlat (arrPlat2S, arrPlat2F, arrPlat2X, arrPlat2ID, id);
		ratePlat = arrPlatS.Count;
		ratePlat2 = arrPlat2S.Count;
	}

	/// <summary>
	/// Drops the entries with this id from one platform list's parallel lists.
	/// </summary>
	void dropPlat(List<float> start, List<float> last, List<float> line, List<int> ids, int id){
		for (int k = ids.Count - 1; k >= 0; k--) {
			if (ids [k] == id) {
				start.RemoveAt (k);
				last.RemoveAt (k);
				line.RemoveAt (k);
				ids.RemoveAt (k);
			}
		}
	}

	void lose(){
		pauseMode = true;
		goMove = false;
		hero.SetActive (false);
		playS ("fail_zvuk");
		nOfDeath++;
		_tabDef.setMode (true);
		_tabDef.enabled = true;
	}

	/// <summary>
	/// Called by ToPortal once the hero is pulled in: saves the win, opens the next level (and in
	/// rally up to 24 the pickstar level of the same id) and shows the win panel.
	/// </summary>
	public void showEndWindow(){
		playS ("win_zvuk");
		tx = rallyMode ? "rally_" : "star_";
		keep (tx + "done_" + levelID, 1);
		if (score > save (tx + "levelScore_" + levelID)) {
			keep (tx + "levelScore_" + levelID, score);
		}
		if (levelID < (rallyMode ? 48 : 24)) {
			keep (tx + "level_" + (levelID + 1), 1);
		}
		if (rallyMode && levelID <= 24) {
			keep ("star_level_" + levelID, 1);
		}
		_tabWinObj.transform.Find ("score").GetComponent<UnityEngine.UI.Text> ().text = "" + score;
		_tabWin.setMode (true);
		_tabWin.enabled = true;
		// Every third win asks for a rating, until it is given or declined (ratedGame 2).
		if (save ("ratedGame") == 1) {
			keep ("ratedGameTime", save ("ratedGameTime") + 1);
			if (save ("ratedGameTime") >= 3) {
				keep ("ratedGameTime", 0);
				rateGame = Instantiate (Resources.Load ("obj/UI/tabRate")) as GameObject;
				rateGame.GetComponent<RateGame> ().init ();
				rateGame.GetComponent<RateGame> ().setLINK (this);
				pauseForADS = true;
			}
		}
	}

	/// <summary>
	/// Puts stars, capsules, keys, locked tiles and arrows back as the level began and the hero
	/// on its start.
	/// </summary>
	public void restartLevel(){
		for (int k = 0; k < arrStar.Count; k++) {
			arrStar [k].free ();
		}
		arrStar.Clear ();
		for (int k = 0; k < arrDrag.Count; k++) {
			arrDrag [k].free ();
		}
		arrDrag.Clear ();
		for (int k = 0; k < arrKeyDoor.Count; k++) {
			arrKeyDoor [k].free ();
		}
		arrKeyDoor.Clear ();
		while (arrBlockTiles.Count > 0) {
			openDoor (arrBlockTiles [0].idBlock);
		}
		for (int k = 0; k < arrArrow.Count; k++) {
			Destroy (arrArrow [k].skin);
		}
		arrArrow.Clear ();
		addRestartObj ();
		startOver ();
		// An ad between rounds after three deaths or a minute of play; both counts start over.
		if (nOfDeath >= 3 || timeAds >= 1800) {
			_ads.showAds ();
			nOfDeath = 0;
			timeAds = 0;
		}
	}

	/// <summary>
	/// Carries the ad counters to Main before going home, and has the Menu reopen this mode's page.
	/// </summary>
	public void setAdsData(){
		Main.timeAds = timeAds;
		Main.nOfDeath = nOfDeath;
		Main.toChose = Main.gameMode;
	}
}
