/*
 * Builds a level's scene from an XML text resource. initLevel loads levels/level_n, finds each
 * kind of element by tag name, parses its child values as integers and hands them to an add
 * method. The add methods turn grid cells or hundredth units into world positions offset from
 * leftSideC and downSideC, instantiate a prefab from Resources and append its component to one of
 * the public lists. Platforms also record their world-space bounds in parallel lists and lay one
 * tile per cell. addRestartObj reads the same xmldoc, so it needs initLevel to have loaded it
 * first.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Keeps the loaded level: the parsed XML, the world-space bounds of every platform and lists of
/// every spawned object. rate, nameObj and arg1 to arg5 are scratch fields reused by each parsing
/// loop, so after loading they only hold values from the last element read.
/// </summary>
public class DataGame : DataF {
	protected GameObject hero;
	protected GameObject exitPoint;
	protected Transform heroT;
	protected Transform exitPointT;
	protected GameObject tuto;
	protected GameObject bg;
	protected GameObject bg2;
	protected GameObject bg3;
	protected GameObject bgLeft;
	protected GameObject bgRight;
	protected GameObject _tabDefObj;
	protected GameObject _tabWinObj;
	protected GameObject rateGame;
	public GameObject arrow1;
	public GameObject arrow2;
	protected float arrowPosY = -4.31f;
	protected AdsGame _ads;
	protected TabWin _tabWin;
	protected TabDef _tabDef;

	protected SpriteRenderer bgS;
	protected SpriteRenderer arrow1S;
	protected SpriteRenderer arrow2S;
	protected SpriteRenderer bgLeftS;
	protected SpriteRenderer bgRightS;
	protected const float speed_const = 0.035f;
	protected float speed;
	protected float speedArrow;
	protected float arrowS;
	protected float arrowSideR;
	protected float arrowSideL;
	protected int arrowRefreshColor;

	public List<XmlNode> arrData = new List<XmlNode>();
	public List<Color> arrColors = new List<Color>();
	/// <summary>
	/// arrPlatS, arrPlatF, arrPlatY and arrPlatID are parallel, so entry k of each describes the
	/// same horizontal platform: start x, finish x, its y line and its id, where 0 marks a plain
	/// platform.
	/// </summary>
	public List<float> arrPlatS = new List<float>();
	public List<float> arrPlatF = new List<float>();
	public List<float> arrPlatY = new List<float>();
	public List<int> arrPlatID = new List<int>();
	/// <summary>
	/// Vertical counterpart of the arrPlat lists: entry k gives start y, finish y, the x line and
	/// the id of the same vertical platform.
	/// </summary>
	public List<float> arrPlat2S = new List<float>();
	public List<float> arrPlat2F = new List<float>();
	public List<float> arrPlat2X = new List<float>();
	public List<int> arrPlat2ID = new List<int>();
	public List<int> arrRallyLevels = new List<int>();
	public List<int> arrStarLevels = new List<int>();
	public List<Enemy> arrEnemy = new List<Enemy>();
	public List<Enemy2> arrEnemy2 = new List<Enemy2>();
	public List<Arrow> arrArrow = new List<Arrow>();
	public List<ButtonWave> arrButtonWave = new List<ButtonWave>();
	public List<KeyDoor> arrKeyDoor = new List<KeyDoor>();
	public List<SpeedDrag> arrDrag = new List<SpeedDrag>();
	public List<Teleport> arrTeleport = new List<Teleport>();
	public List<Star> arrStar = new List<Star>();
	public List<GameObject> arrParticles = new List<GameObject>();
	public List<PointGo> arrParticlesS = new List<PointGo>();
	public List<Transform> arrParticlesT = new List<Transform>();
	public List<BlockDoor> arrBlockTiles = new List<BlockDoor>();
	public List<GameObject> arrBubbles = new List<GameObject>();
	public List<BubbleGo> arrBubblesS = new List<BubbleGo>();
	public List<Transform> arrBubblesT = new List<Transform>();

	public List<GameObject> arrHeroWave = new List<GameObject>();
	public List<SpriteRenderer> arrHeroWaveS = new List<SpriteRenderer>();
	public List<float> arrHeroWaveScale = new List<float>();

	protected float leftSide;
	protected float rightSide;
	protected float upSide;
	protected float downSide;
	protected Vector2 finishPoint;
	
	protected float leftSideC;
	protected float downSideC;
	protected Vector3 v3;
	protected float posX;
	protected int myColor;
	protected int nextColor;
	protected int rate;
	protected int arg1;
	protected int arg2;
	protected int arg3;
	protected int arg4;
	protected int arg5;
	protected int startX;
	protected int startY;
	protected int endY;
	protected int endX;
	protected int ratePlat;
	protected int ratePlat2;
	protected string nameObj;
	/// <summary>
	/// One grid cell is 0.2 world units, and cellSize2 is half a cell, used as an offset when
	/// placing tiles and bounds.
	/// </summary>
	protected const float cellSize = 0.2f;
	protected const float cellSize2 = 0.1f;

	public float speedX;
	public float speedY;
	public int timeAds;
	public int nOfDeath;
	protected int timeColorChangeBG;
	public bool pauseForADS;
	public bool ADSfail;
	public int ADSfail_time;

	protected float lerpColorChange;
	protected bool bgChangeMode;
	protected bool pauseMode;
	protected bool comboMode;
	protected int comboModeTime;
	protected int comboModeN;
	protected GoogleS googleS;
	protected Camera _cam;

	protected XmlDocument xmldoc;
	protected TextAsset textAsset;

	public int score;
	public int nextWave;
	public int timeNewWave;
	public int nextParticle;
	public int rateParticles;
	public int rateBubbles;
	public int idT;
	public int nextButtonWave;
	public bool rallyMode;
	public bool starMode;
	public bool lostMode;
	public int maxScore;
	public int maxScore2;
	public int levelID;

	protected bool goMove;
	public bool gameMode;
	public float startR;
	public int collectStars;
	public int allStars;
	protected bool canUseTeleport;
	protected int canUseTeleportTime;
	protected Color _color;
	/// <summary>
	/// leftSideC and downSideC must already hold the grid origin, because every position built
	/// below is offset from them.
	/// </summary>
	protected void initLevel(int n) {
		// Resources.Load returns null when no asset has that path, and then reading textAsset.text
		// throws; for n = 3 the path is levels/level_3.
		textAsset = (TextAsset)Resources.Load("levels/level_" + n);
		xmldoc = new XmlDocument();
		xmldoc.LoadXml(textAsset.text);

		// GetElementsByTagName matches elements at any depth by exact, case-sensitive name, and
		// the query is rerun for each child read, so the count fixes how many objects of each kind
		// are made.
		rate = xmldoc.DocumentElement.GetElementsByTagName("start").Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName("start")[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName("start")[i].SelectSingleNode("Y").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName("start")[i].SelectSingleNode("Rot").InnerText);
			// addStart overwrites the stored start each time, so with several start elements only
			// the last one is kept.
			addStart(arg1, arg2, arg3);
		}
		rate = xmldoc.DocumentElement.GetElementsByTagName("end").Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName("end")[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName("end")[i].SelectSingleNode("Y").InnerText);
			addEnd(arg1, arg2);
		}
		rate = xmldoc.DocumentElement.GetElementsByTagName("plat").Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName("plat")[i].SelectSingleNode("StartX").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName("plat")[i].SelectSingleNode("EndX").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName("plat")[i].SelectSingleNode("Y").InnerText);
			addPlat(arg1, arg2, arg3, 0);
		}
		rate = xmldoc.DocumentElement.GetElementsByTagName("plat2").Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName("plat2")[i].SelectSingleNode("StartY").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName("plat2")[i].SelectSingleNode("EndY").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName("plat2")[i].SelectSingleNode("X").InnerText);
			addPlat2(arg1, arg2, arg3, 0);
		}
		// Tag names from here on come from nameObj, so each block sets it before counting and
		// reading.
		nameObj = "Teleport";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("ID").InnerText);
			arg4 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Target").InnerText);
			addTeleport(arg1, arg2, arg3, arg4);
		}
		nameObj = "Enemy";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Rot").InnerText);
			arg4 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Dist").InnerText);
			arg5 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Speed").InnerText);
			addEnemy(arg1, arg2, arg3, arg4, arg5);
		}
		nameObj = "Enemy2";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Rot").InnerText);
			addEnemy2(arg1, arg2, arg3);
		}
		// Stars, capsules, key doors and key platforms are built last, from the same document.
		addRestartObj();
	}
	/// <summary>
	/// Reads only xmldoc, so it works only after initLevel has loaded a document. platKey and
	/// platKey2 go through addPlat and addPlat2 with their ID, which makes door tiles instead of
	/// plain ones.
	/// </summary>
	protected void addRestartObj() {
		nameObj = "star";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			addStar(arg1, arg2);
		}
		nameObj = "drag";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			addDrag(arg1, arg2);
		}
		nameObj = "KeyDoor";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("ID").InnerText);
			addKeyDoor(arg1, arg2, arg3);
		}
		nameObj = "platKey";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("StartX").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("EndX").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("Y").InnerText);
			arg4 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("ID").InnerText);
			addPlat(arg1, arg2, arg3, arg4);
		}
		nameObj = "platKey2";
		rate = xmldoc.DocumentElement.GetElementsByTagName(nameObj).Count;
		for (i=0; i<rate; i++) {
			arg1 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("StartY").InnerText);
			arg2 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("EndY").InnerText);
			arg3 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("X").InnerText);
			arg4 = toParse(xmldoc.DocumentElement.GetElementsByTagName(nameObj)[i].SelectSingleNode("ID").InnerText);
			addPlat2(arg1, arg2, arg3, arg4);
		}
	}
	/// <summary>
	/// int.Parse throws FormatException on non-numeric text and OverflowException outside the int
	/// range. When a child node is missing, the caller's InnerText access throws before this runs.
	/// </summary>
	protected int toParse(string _s) {
		return int.Parse(_s);
	}
	public void addStart(int xW, int yW, int rH) {
		startX = xW;
		startY = yW;
		// The integer rotation is widened to the public float startR, while the start cell stays
		// in startX and startY.
		startR = rH;
	}
	public void addEnd(int xW, int yW) {
		endX = xW;
		endY = yW;
		// Cell to world conversion: endX = 5 gives finishPoint.x = leftSideC + 1.0.
		finishPoint.x = leftSideC + cellSize * endX;
		finishPoint.y = downSideC + cellSize * endY;
		
		// Each end element instantiates its own ExitPoint, but exitPoint, exitPointT and
		// finishPoint keep only the last one. The object sits half a cell below and left of
		// finishPoint.
		exitPoint = Instantiate(Resources.Load("obj/ExitPoint")) as GameObject;
		setExactPos(exitPoint, finishPoint.x - cellSize2, finishPoint.y - cellSize2);
		exitPointT = exitPoint.transform;
	}
	public void addPlat(int start, int last, int yW, int _id) {
		// For start = 2, last = 4 and y = 3, the bounds are leftSideC + 0.25 to leftSideC + 0.9 at
		// downSideC + 0.55, so the span reaches 0.15 before the first cell and half a cell past
		// the last.
		arrPlatS.Add(leftSideC + cellSize * start - 0.15f);
		arrPlatF.Add(leftSideC + cellSize * last + cellSize2);
		arrPlatY.Add(downSideC + cellSize * yW - 0.05f);
		arrPlatID.Add(_id);
		// ratePlat always equals the number of horizontal platforms recorded so far.
		ratePlat = arrPlatS.Count;
		// Cells start through last are tiled inclusively, so 2 to 4 lays three tiles. If start is
		// greater than last, no tiles are made, but the bounds are still stored.
		if (_id == 0) {
			for (j=start; j<=last; j++) {
				addBlockTile(j, yW);
			}
		} else {
			for (j=start; j<=last; j++) {
				addBlockTile2(j, yW);
				// Each door tile gets a BlockDoor carrying the platform's id and its own
				// SpriteRenderer, and is listed in arrBlockTiles.
				ns.AddComponent<BlockDoor>();
				ns.GetComponent<BlockDoor>().idBlock = _id;
				ns.GetComponent<BlockDoor>().sp = ns.GetComponent<SpriteRenderer>();
				arrBlockTiles.Add(ns.GetComponent<BlockDoor>());
			}
		}
	}
	public void addPlat2(int start, int last, int xW, int _id) {
		// Same scheme on the vertical axis: start = 1, last = 3 and x = 2 give y bounds downSideC
		// + 0.02 to downSideC + 0.7 on the line leftSideC + 0.3.
		arrPlat2S.Add(downSideC + cellSize * start - 0.18f);
		arrPlat2F.Add(downSideC + cellSize * last + cellSize2);
		arrPlat2X.Add(leftSideC + cellSize * xW - cellSize2);
		arrPlat2ID.Add(_id);
		// ratePlat2 tracks the number of vertical platforms the same way ratePlat does.
		ratePlat2 = arrPlat2S.Count;
		if (_id == 0) {
			for (j=start; j<=last; j++) {
				addBlockTile(xW, j);
			}
		} else {
			for (j=start; j<=last; j++) {
				addBlockTile2(xW, j);
				ns.AddComponent<BlockDoor>();
				ns.GetComponent<BlockDoor>().idBlock = _id;
				ns.GetComponent<BlockDoor>().sp = ns.GetComponent<SpriteRenderer>();
				arrBlockTiles.Add(ns.GetComponent<BlockDoor>());
			}
		}
	}
	private void addStar(int xW, int yW){
		ns = Instantiate(Resources.Load("obj/Star")) as GameObject;
		// These objects use hundredths of a world unit rather than grid cells, so X = 150 places
		// the star 1.5 units right of leftSideC.
		setExactPos(ns, leftSideC + xW*0.01f, downSideC + yW*0.01f);
		// The placed position is copied into the component after setExactPos has run, so it
		// matches where the object was put.
		ns.GetComponent<Star>().pos = ns.transform.position;
		arrStar.Add(ns.GetComponent<Star>());
	}
	private void addDrag(int xW, int yW){
		ns = Instantiate(Resources.Load("obj/capsule")) as GameObject;
		setExactPos(ns, leftSideC + xW*0.01f, downSideC + yW*0.01f);
		ns.GetComponent<SpeedDrag>().pos = ns.transform.position;
		arrDrag.Add(ns.GetComponent<SpeedDrag>());
	}
	private void addEnemy(int xW, int yW, int r, int d, int s){
		ns = Instantiate(Resources.Load("obj/Enemy")) as GameObject;
		setExactPos(ns, leftSideC + xW*0.01f, downSideC + yW*0.01f);
		// Rotation, distance and speed from the XML go to Enemy.init unchanged; the enemy is
		// listed only after it is initialised.
		ns.GetComponent<Enemy>().init(r, d, s);
		arrEnemy.Add(ns.GetComponent<Enemy>());
	}
	private void addEnemy2(int xW, int yW, int r){
		ns = Instantiate(Resources.Load("obj/Enemy2")) as GameObject;
		setExactPos(ns, leftSideC + xW*0.01f, downSideC + yW*0.01f);
		ns.GetComponent<Enemy2>().init(r);
		arrEnemy2.Add(ns.GetComponent<Enemy2>());
	}
	public void addArrow(Vector2 pos, int r){
		ns = Instantiate(Resources.Load("obj/Arrow")) as GameObject;
		ns.transform.position = pos;
		// The angle is negated about the z axis, so r = 90 turns the arrow 90 degrees clockwise.
		ns.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -r));
		ns.GetComponent<Arrow>().skin = ns;
		arrArrow.Add(ns.GetComponent<Arrow>());
		_so.so("attackEnemy2");
	}
	private void addKeyDoor(int xW, int yW, int id){
		ns = Instantiate(Resources.Load("obj/KeyDoor")) as GameObject;
		setExactPos(ns, leftSideC + xW*0.01f, downSideC + yW*0.01f);
		ns.GetComponent<KeyDoor>().pos = ns.transform.position;
		// idKey takes the XML ID value as given, with no check against the ids of door tiles.
		ns.GetComponent<KeyDoor>().idKey = id;
		arrKeyDoor.Add(ns.GetComponent<KeyDoor>());
	}
	private void addTeleport(int xW, int yW, int _id, int _t){
		ns = Instantiate(Resources.Load("obj/Teleport")) as GameObject;
		setExactPos(ns, leftSideC + xW*0.01f, downSideC + yW*0.01f);
		ns.GetComponent<Teleport>().pos = ns.transform.position;
		// id and target are stored as read from the XML, with no check that a teleport with the
		// target id exists.
		ns.GetComponent<Teleport>().id = _id;
		ns.GetComponent<Teleport>().target = _t;
		arrTeleport.Add(ns.GetComponent<Teleport>());
	}
	
	private void addBlockTile(int xW, int yW) {
		ns = Instantiate(Resources.Load("obj/blockTile")) as GameObject;
		// Tile centres sit half a cell before each cell line: xW = 3 puts the tile at leftSideC +
		// 0.5.
		setExactPos(ns, leftSideC + cellSize * xW - cellSize2, downSideC + cellSize * yW - cellSize2);
	}
	private void addBlockTile2(int xW, int yW) {
		ns = Instantiate(Resources.Load("obj/blockTile2")) as GameObject;
		// Door tiles use the same cell grid, shifted a further 0.0225 left and 0.0225 up.
		setExactPos(ns, leftSideC + cellSize * xW - cellSize2 - 0.0225f, downSideC + cellSize * yW - cellSize2 + 0.0225f);
	}
}
