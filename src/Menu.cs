/*
 * Runs the main menu scene. Start loads saved progress, sums the flagged level scores for the
 * leaderboard, builds 48 level slots and scatters drifting bubbles and particles. When
 * Main.toChose is set, Start also restores the mode screen and page. Each frame Update calls
 * mouseDown, which pushes nearby background objects on a press, drags or slides the two-page level
 * strip and handles button and level taps on release. It then calls anObj, which moves and wraps
 * the background objects. toChoseMode switches between the button menu (0) and the mode screens (1
 * to 4), and it shares choseMode with the input code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//gamemode
//1 rally
//2 star
//3 lost
//4 oneside
public class Menu : DataF {

	/// <summary>
	/// Start replaces levels, soonObj and soon2Obj with scene lookups by name, whatever the
	/// inspector holds.
	/// </summary>
	public GameObject menuButtons,highButton,
	achButton,
	rallyButton,
	starButton,
	lostButton,
	onesideButton,
	backButton,
	titleObj,
	logoObj,
	pointLevel1,
	pointLevel2,
	levels,
	soonObj,
	soon2Obj;
	public GoogleS googleS;

	/// <summary>
	/// Scratch count that initBG reuses for both of its spawn loops.
	/// </summary>
	private int rate;
	/// <summary>
	/// Counts are cached at the end of initBG, and anObj and mouseDown loop only up to them.
	/// </summary>
	private int rateParticles;
	private int rateBubbles;


	/// <summary>
	/// The 48 slots in creation order: indexes 0 to 23 come from the first outer pass (i3 = 1) and
	/// 24 to 47 from the second.
	/// </summary>
	public List<LevelSlot> arrLevels = new List<LevelSlot> ();
	

	/// <summary>
	/// The three bubble lists are parallel, so index i refers to the same spawned object in each;
	/// anObj and mouseDown depend on this, and the particle lists work the same way.
	/// </summary>
	public List<GameObject> arrBubbles = new List<GameObject> ();
	public List<BubbleGo> arrBubblesS = new List<BubbleGo> ();
	public List<Transform> arrBubblesT = new List<Transform> ();
	public List<GameObject> arrParticles = new List<GameObject> ();
	public List<PointGo> arrParticlesS = new List<PointGo> ();
	public List<Transform> arrParticlesT = new List<Transform> ();


	/// <summary>
	/// Screen edges copied from Main; anObj wraps objects across them and mouseDown uses leftSide
	/// to choose a page.
	/// </summary>
	protected float leftSide,rightSide,upSide,downSide,leftSideC,downSideC;
	
	
	protected const float cellSize = 0.2f;
	/// <summary>
	/// initBG places objects at whole multiples of this step from the left and bottom edges.
	/// </summary>
	protected const float cellSize2 = 0.1f;


	private Vector3 v3,v2;
	private int choseMode;
	App _app;

	/// <summary>
	/// Per-level score targets indexed by level id minus one: 48 rally entries in arrD and 24 star
	/// entries in arrD2. A saved score at or above its target counts toward the achievement check,
	/// and each slot receives its target through setN.
	/// </summary>
	public List<int> arrD = new List<int> ();
	public List<int> arrD2 = new List<int> ();
	/// <summary>
	/// Set from press to release; while it is set, the strip follows the pointer in modes 1 and 2.
	/// </summary>
	private bool toSwipe;
	private bool isGoR;
	private bool isGoL;
	/// <summary>
	/// Strip x minus pointer x at press, so the grab point stays under the pointer instead of the
	/// strip's origin jumping to it.
	/// </summary>
	private float offset;
	/// <summary>
	/// Strip position of the second page and its left drag limit, where 0 is the first page; with
	/// rCornerX at 2.8 it is -5.6.
	/// </summary>
	private float leftSide2;

	/// <summary>
	/// While set, the strip slides each frame toward the page in goToD: 1 means leftSide2 and 2
	/// means 0.
	/// </summary>
	private bool goToLevels;
	private int goToD;
	/// <summary>
	/// Per-frame slide step: from 0 to -5.6 the strip is at -5.4 after nine frames and -6.0 after
	/// ten, and is then clamped.
	/// </summary>
	private float speedGo = 0.6f;


	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;






	
	
	void Start () {
		Main.initMain ();
		if (!PlayerPrefs.HasKey ("stars")) {
			PlayerPrefs.SetInt ("stars",0);
		}
		_app = new App ();
		_app.initSave ();
		initSound ();

		googleS = GameObject.Find ("googleS").GetComponent<GoogleS> ();

		upSide = Main.upCornerY;//track coordinates
		downSide = Main.downCornerY;
		leftSide = Main.lCornerX;
		rightSide = Main.rCornerX;

		leftSide2 = -2.0f*Main.rCornerX;

		downSideC = Main.downCornerY;
		leftSideC = -2.7f;

		backButton.transform.position = new Vector2 (leftSide + 0.3f, upSide - 0.3f);

		levels = GameObject.Find ("Levels");
		soonObj = GameObject.Find ("soon");
		soon2Obj = GameObject.Find ("soon2");

		soonObj.transform.localPosition = new Vector2 (rightSide*2.0f,0.0f);
		soon2Obj.SetActive (false);

		// Both lists must be filled before the achievement count below and any toChoseMode call,
		// since both index into them.
		Main.AddMany (arrD,1500,5800,1900,2500,2000,1900,3300,2200,2900,1800,1400,2300,1200,1600,2000,1500,900,700,1600,2200,2300,1000,1500,1000,1700,1200,1600,600,600,1600,300,1600,900,3200,1400,1600,2200,1900,900,1600,900,800,1600,600,1100,3200,1500,1000);
		Main.AddMany (arrD2,2893,3753,2413,1815,1535,2260,2893,1815,6340,5084,3753,3229,2893,1673,3576,1960,1673,2893,1135,11033,13036,1135,6560,2893);
		// iRnd1 now holds the sum of every flagged level's saved score and is sent as the
		// leaderboard score.
		setTotal ();
		googleS.setScore(iRnd1);

		// Builds 2 × 4 × 6 = 48 slots, each parented under levels so that moving the strip moves
		// every slot.
		for (int i3 = 1; i3 <= 2; i3++) {
			for (int i = 1; i <= 4; i++) {
				for (int i2 = 1; i2 <= 6; i2++) {
					ns = Instantiate (Resources.Load ("obj/UI/Selectlevel")) as GameObject;
					arrLevels.Add (ns.GetComponent<LevelSlot> ());
					ns.GetComponent<LevelSlot> ().init (i, i2, i3);
					ns.GetComponent<LevelSlot> ().skin.transform.SetParent (levels.transform);
				}
			}
		}

		// Counts targets reached across 48 rally and 24 star levels; for example, 25 rally plus 5
		// star levels gives 30, which unlocks achievement 3.
		iRnd3 = 0;
		for (int i = 1; i <= 48; i++) {
			if (save("rally_levelScore_" + i) >= arrD [i - 1]) {
				iRnd3++;
			}
		}
		for (int i = 1; i <= 24; i++) {
			if (save("star_levelScore_" + i) >= arrD2 [i - 1]) {
				iRnd3++;
			}
		}
		if (iRnd3 >= 30) {
			googleS.addAch (3);
		}
		initBG ();

		titleObj.SetActive (false);
		backButton.SetActive (false);
		pointLevel1.SetActive (false);
		pointLevel2.SetActive (false);

		// A location above 24 puts the strip on the second page, overriding the first-page
		// position that toChoseMode just set, and swaps the page dots to match.
		if (Main.toChose > 0) {
			toChoseMode (Main.toChose);
			if (Main.location > 24) {
				setExactPos (levels, leftSide2, 0.0f);
				_sp (pointLevel1, "sprites/atlas/atlas_ui", "pointlevel");
				_sp (pointLevel2, "sprites/atlas/atlas_ui", "pointlevelactive");
				for (int i = 0; i < arrLevels.Count; i++) {
					arrLevels [i].updatePos ();
				}
			}
		}
		// The survival and one-side buttons are drawn at 70% opacity, and so is the star button
		// while star_level_1 holds 0.
		lostButton.GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.7f);
		onesideButton.GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.7f);

		if (save ("star_level_1") == 0) {
			starButton.GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.7f);
		}
	}

	void setRallyScore(){
		for (int i = 1; i <= 48; i++) {
			if (save("rally_level_" + i) == 1) {
				iRnd1 += save("rally_levelScore_" + i);
			}
		}
	}
	void setStarScore(){
		for (int i = 1; i <= 24; i++) {
			if (save("star_level_" + i) == 1) {
				iRnd1 += save("star_levelScore_" + i);
			}
		}
	}
	/// <summary>
	/// Each helper adds a level's saved score only when its level flag equals 1; rally levels
	/// flagged with scores 1500 and 800 give 2300.
	/// </summary>
	void setTotal(){
		iRnd1 = 0;
		setRallyScore ();
		setStarScore ();
	}

	void initBG(){
		
		rate = 3 + _rnd(7);
		for (int i = 0; i < rate; i++) {
			ns = Instantiate(Resources.Load("obj/BubbleObj")) as GameObject;
			// rnd stays 1.0 unless the roll shrinks the bubble, so a full-size bubble gets dist
			// 0.5, while a scale roll of 40 gives scale 0.4 and dist 0.2.
			rnd = 1.0f;
			if (_rnd (100) > 50) {
				rnd = _rnd (100) * 0.01f;
				ns.transform.localScale = new Vector3 (rnd, rnd, 1.0f);
			}
			setExactPos (ns, leftSide + _rnd (50) * cellSize2, downSide + _rnd (100) * cellSize2);

			arrBubbles.Add (ns);
			arrBubblesS.Add (ns.GetComponent<BubbleGo> ());
			arrBubblesT.Add (ns.transform);
			ns.GetComponent<BubbleGo> ().dist = 0.5f * rnd;
		}
		rate = 30 + _rnd(30);
		for (int i = 0; i < rate; i++) {
			ns = Instantiate(Resources.Load("obj/PointObj")) as GameObject;
			setExactPos (ns, leftSide + _rnd (50) * cellSize2, downSide + _rnd (100) * cellSize2);

			arrParticles.Add (ns);
			arrParticlesS.Add (ns.GetComponent<PointGo> ());
			arrParticlesT.Add (ns.transform);
		}
		rateParticles = arrParticles.Count;
		rateBubbles = arrBubbles.Count;
	}

	/// <summary>
	/// Mode 0 shows the logo and buttons and turns the slots off. Any other mode shows the title,
	/// back button and page dots and starts on the first page. Modes 3 and 4 hide the dots again,
	/// show soon2Obj and leave the slots untouched.
	/// </summary>
	void toChoseMode(int n){
		choseMode = n;
		soon2Obj.SetActive (false);
		setExactPos (levels, 0.0f, 0.0f);
		if (choseMode == 0) {
			pointLevel1.SetActive (false);
			pointLevel2.SetActive (false);
			logoObj.SetActive (true);
			menuButtons.SetActive (true);
			titleObj.SetActive (false);
			backButton.SetActive (false);
			for (int i = 0; i < arrLevels.Count; i++) {
				arrLevels [i].setMode (false);
			}
			soonObj.SetActive (false);
		} else {
			pointLevel1.SetActive (true);
			pointLevel2.SetActive (true);
			_sp (pointLevel1, "sprites/atlas/atlas_ui", "pointlevelactive");
			_sp (pointLevel2, "sprites/atlas/atlas_ui", "pointlevel");
			logoObj.SetActive (false);
			menuButtons.SetActive (false);
			titleObj.SetActive (true);
			backButton.SetActive (true);
			if (choseMode != 3 && choseMode != 4) {
				for (int i = 0; i < arrLevels.Count; i++) {
					arrLevels [i].setMode (true);
					arrLevels [i].updatePos ();
					if (choseMode == 1) {
						arrLevels [i].setN (choseMode, arrD [arrLevels [i].id - 1]);
					} else {
						// Only the first 24 slots created get star targets, so their ids must stay
						// within 1 to 24; later slots receive 1.
						if (i < 24) {
							arrLevels [i].setN (choseMode, arrD2 [arrLevels [i].id - 1]);
						} else {
							arrLevels [i].setN (choseMode, 1);
						}
					}
				}
			}
		}
		if (choseMode == 1) {
			soonObj.SetActive (false);
			titleObj.GetComponent<UnityEngine.UI.Text> ().text = "RALLY";
			// iRnd1 is cleared in rally mode, and returning to mode 0 rebuilds it through
			// setTotal.
			iRnd1 = 0;
		} else if (choseMode == 2) {
			soonObj.SetActive (true);
			soonObj.transform.localPosition = new Vector2 (rightSide*2.0f,0.0f);
			titleObj.GetComponent<UnityEngine.UI.Text> ().text = "PICKSTAR";
		} else if (choseMode == 3) {
			pointLevel1.SetActive (false);
			pointLevel2.SetActive (false);
			soon2Obj.SetActive (true);
			titleObj.GetComponent<UnityEngine.UI.Text> ().text = "SURVIVAL";
		} else if (choseMode == 4) {
			pointLevel1.SetActive (false);
			pointLevel2.SetActive (false);
			soon2Obj.SetActive (true);
			titleObj.GetComponent<UnityEngine.UI.Text> ().text = "ONE SIDE";
		} else if (choseMode == 0) {
			setTotal ();
		}
	}






	/// <summary>
	/// Moves each enabled particle and every bubble, wrapping it to the opposite edge while keeping
	/// the other coordinate. While goMode is set, speed decays by 1% per frame until it falls under
	/// 0.05; from 0.1 that takes about 69 frames.
	/// </summary>
	void anObj(){
		for (int i = 0; i < rateParticles; i++) {
			if (arrParticlesS[i].enabled) { 
				setPos (arrParticles [i], arrParticlesS [i].speedX * arrParticlesS [i].speed, arrParticlesS [i].speedY * arrParticlesS [i].speed);
				if (arrParticlesT [i].position.y > upSide) {
					setExactPos (arrParticles [i], arrParticlesT [i].position.x, downSide);
				} else if (arrParticlesT [i].position.y < downSide) {
					setExactPos (arrParticles [i], arrParticlesT [i].position.x, upSide);
				}
				if (arrParticlesT [i].position.x < leftSide) {
					setExactPos (arrParticles [i], rightSide, arrParticlesT [i].position.y);
				} else if (arrParticlesT [i].position.x > rightSide) {
					setExactPos (arrParticles [i], leftSide, arrParticlesT [i].position.y);
				}
				if (arrParticlesS [i].goMode) {
					if (arrParticlesS [i].speed < 0.05f) {
						arrParticlesS [i].goMode = false;
					} else {
						arrParticlesS [i].speed *= 0.99f;
					}
				}
			}
		}
		for (int i = 0; i < rateBubbles; i++) { 
			setPos (arrBubbles [i], arrBubblesS [i].speedX * arrBubblesS [i].speed, arrBubblesS [i].speedY * arrBubblesS [i].speed);
			if (arrBubblesT [i].position.y > upSide) {
				setExactPos (arrBubbles [i], arrBubblesT [i].position.x, downSide);
			} else if (arrBubblesT [i].position.y < downSide) {
				setExactPos (arrBubbles [i], arrBubblesT [i].position.x, upSide);
			}
			if (arrBubblesT [i].position.x < leftSide) {
				setExactPos (arrBubbles [i], rightSide, arrBubblesT [i].position.y);
			} else if (arrBubblesT [i].position.x > rightSide) {
				setExactPos (arrBubbles [i], leftSide, arrBubblesT [i].position.y);
			}
			if (arrBubblesS [i].goMode) {
				if (arrBubblesS [i].speed < 0.05f) {
					arrBubblesS [i].goMode = false;
				} else {
					arrBubblesS [i].speed *= 0.99f;
				}
			}
		}
	}











	/// <summary>
	/// The order of steps matters: press, release swipe, slide, release taps, drag. Every release
	/// in modes 1 and 2 starts a slide. On a motionless tap the strip is already at a page limit,
	/// so the slide clamps at once and clears goToLevels, which lets the level-tap check run in the
	/// same frame.
	/// </summary>
	void mouseDown(){
		if (Input.GetMouseButtonDown (0)) {
			toSwipe = true;
			goToLevels = false;
			v3 = Input.mousePosition;
			v3.z = 10.0f;
			v3 = Camera.main.ScreenToWorldPoint (v3);
			offset = levels.transform.position.x - v3.x;
			v2 = new Vector2 (v3.x, v3.y);

			firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

			// Objects within 2 units gain 0.3 × (2.1 − distance) in mySpeed: 0.6 at distance 0.1
			// and 0.06 at 1.9.
			for (int i = 0; i < rateParticles; i++) {
				if (Vector2.Distance (arrParticlesT [i].position, v2) < 2.0f) {
					arrParticlesS [i].goMode = true;
					rnd = got_vracenie (v2.x, v2.y, arrParticlesT [i].position.x, arrParticlesT [i].position.y);
					arrParticlesS [i].setFly (rnd);
					rnd2 = Vector2.Distance (arrParticlesT [i].position, v2);
					arrParticlesS [i].mySpeed += 0.3f*(2.1f-rnd2);
				}
			}
			for (int i = 0; i < rateBubbles; i++) { 
				if (Vector2.Distance (arrBubblesT [i].position, v2) < 2.0f) {
					arrBubblesS [i].goMode = true;
					rnd = got_vracenie (v2.x, v2.y, arrBubblesT [i].position.x, arrBubblesT [i].position.y);
					arrBubblesS [i].setFly (rnd);
					rnd2 = Vector2.Distance (arrBubblesT [i].position, v2);
					arrBubblesS [i].mySpeed += 0.3f*(2.1f-rnd2);
				}
			}

			// Keeps only the first hit's instance ID and stays -1 when nothing is hit.
			namePressed = -1;
			hit = Physics2D.RaycastAll (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (hit != null) {
				for (iH = 0; iH < hit.Length; iH++) {
					if (hit [iH].collider != null && iH == 0) {
						namePressed = hit [iH].transform.GetInstanceID ();
					}
				}
			}

		}

		if (Input.GetMouseButtonUp (0)) {
			if (toSwipe) {
				if (choseMode == 1 || choseMode == 2) {
					secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
					// A drift under 5% of the screen width is a tap, not a swipe.
					if (currentSwipe.magnitude < Screen.width * 0.05f) currentSwipe = Vector2.zero;
					// Normalize leaves a zero vector at zero, so a zeroed tap fails both
					// horizontal tests.
					currentSwipe.Normalize();


					// A mostly horizontal swipe picks the page: leftward, such as (−0.9, 0.3),
					// goes to the second page and rightward goes to the first. Otherwise the strip
					// goes to the second page if it sits left of leftSide, and to the first page
					// if not.
					if(currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
						goToLevels = true;
						goToD = 1;
					}else if(currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
						goToLevels = true;
						goToD = 2;
					}else if (levels.transform.position.x < leftSide) {
						goToLevels = true;
						goToD = 1;
					} else {
						goToLevels = true;
						goToD = 2;
					}
				}
			}
			toSwipe = false;
		}

		// On arrival the slide clamps, clears goToLevels and swaps the active page dot.
		if (goToLevels) {
			if (goToD == 1) {
				setPos (levels, -speedGo, 0.0f);
				if (levels.transform.position.x < leftSide2) {
					setExactPos (levels, leftSide2, 0.0f);
					goToLevels = false;

					_sp (pointLevel1, "sprites/atlas/atlas_ui", "pointlevel");
					_sp (pointLevel2, "sprites/atlas/atlas_ui", "pointlevelactive");
				}
				for (int i = 0; i < arrLevels.Count; i++) {
					arrLevels [i].updatePos ();
				}
			} else {
				setPos (levels, speedGo, 0.0f);
				if (levels.transform.position.x > 0.0f) {
					setExactPos (levels, 0.0f, 0.0f);
					goToLevels = false;

					_sp (pointLevel2, "sprites/atlas/atlas_ui", "pointlevel");
					_sp (pointLevel1, "sprites/atlas/atlas_ui", "pointlevelactive");
				}
				for (int i = 0; i < arrLevels.Count; i++) {
					arrLevels [i].updatePos ();
				}
			}
		}












		// Every match returns, so one release triggers at most one action.
		if (Input.GetMouseButtonUp (0)) {

			hit = Physics2D.RaycastAll (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			for (iH = 0; iH < hit.Length; iH++) {
				if (hit [iH].collider != null) {
					if (choseMode == 0) {

						if (_over(rallyButton)) {
							_so.so ("ui_buttonhover");
							toChoseMode (1);
							return;
						}
						if (_over(starButton)) {
							_so.so ("ui_buttonhover");
							toChoseMode (2);
							return;
						}
						if (_over(lostButton)) {
							_so.so ("ui_buttonhover");
							toChoseMode (3);
							return;
						}
						if (_over(onesideButton)) {
							_so.so ("ui_buttonhover");
							toChoseMode (4);
							return;
						}
						if (_over(highButton)) {
							_so.so ("ui_buttonhover");
							googleS.showLeader ();
							return;
						}
						if (_over(achButton)) {
							_so.so ("ui_buttonhover");
							googleS.showAch ();
							return;
						}
					} else {
						if (_over(backButton)) {
							_so.so ("ui_buttonhover");
							toChoseMode (0);
							return;
						}
					}
					if (choseMode == 1 || choseMode == 2) {
						if (!goToLevels) {
							for (int i = 0; i < arrLevels.Count; i++) {
								if (_over (arrLevels [i].skin)) {
									// A level launches only when its flag for the current mode is
									// 1, and in star mode only for ids below 25; Main carries the
									// choice into the Game scene.
									if ((save ("rally_level_" + arrLevels [i].id) == 1 && choseMode == 1) || (save ("star_level_" + arrLevels [i].id) == 1 && choseMode == 2 && arrLevels [i].id < 25)) {
										_so.so ("ui_buttonhover");
										Main.location = arrLevels [i].id;
										Main.gameMode = choseMode;
										SceneManager.LoadScene ("Game");
										return;
									}
								}
							}
						}
					}
				}
			}




		}

		// Runs after the release handling, so on the release frame toSwipe is already false and
		// the slide takes over.
		if (toSwipe) {
			if (choseMode == 1 || choseMode == 2) {
				v3 = Input.mousePosition;
				v3.z = 10.0f;
				v3 = Camera.main.ScreenToWorldPoint (v3);
				setExactPos (levels, v3.x + offset, 0.0f);
				if (levels.transform.position.x > 0.0f) {
					setExactPos (levels, 0.0f, 0.0f);
				} else if (levels.transform.position.x < leftSide2) {
					setExactPos (levels, leftSide2, 0.0f);
				}
				for (int i = 0; i < arrLevels.Count; i++) {
					arrLevels [i].updatePos ();
				}
			}
		}
	}











	void Update(){
		mouseDown ();
		anObj ();
		if (choseMode != 0) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				toChoseMode (0);
				return;
			}
		}
	}
}
