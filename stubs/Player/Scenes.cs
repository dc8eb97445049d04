// Stand-in for the Unity editor's scene files and prefabs: the Preloader, Menu and Game scenes and
// every prefab, blank sprite and clip the scripts load. Art is blank: a sprite is a name and a
// size, a clip a name and a length.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static GameObject sprite(string name, float x, float y, float w, float h, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.AddComponent<SpriteRenderer>().sprite = new Sprite(name, w, h);
		if (parent != null) o.transform.SetParent(parent.transform, false);
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static GameObject button(string name, float x, float y, float w, float h, GameObject parent = null)
	{
		var o = sprite(name, x, y, w, h, parent);
		o.AddComponent<ButtonMode>();
		o.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return o;
	}

	static GameObject text(string name, float x, float y, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.AddComponent<Text>();
		if (parent != null) o.transform.SetParent(parent.transform, false);
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>A panel in front of the level (z = -1), so its buttons are hit first.</summary>
	static GameObject panel(string name, params string[] buttons)
	{
		var o = sprite(name, 0, 0, 4, 3);
		o.transform.position = new Vector3(0, 0, -1);
		for (int k = 0; k < buttons.Length; k++) button(buttons[k], (k - (buttons.Length - 1) / 2f) * 1.2f, -0.8f, 1, 0.6f, o);
		return o;
	}

	static void camera() => new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

	public static void preloader(bool toGame, bool isStar, int location)
	{
		camera();
		var p = new GameObject("Preloader").AddComponent<Preloader>();
		p.toGame = toGame;
		p.isStar = isStar;
		p.Location = location;
	}

	public static void register()
	{
		Engine.scene("Menu", () =>
		{
			camera();
			new GameObject("Canvas");
			var m = new GameObject("Menu").AddComponent<Menu>();
			m.menuButtons = new GameObject("menuButtons");
			m.rallyButton = button("rallyButton", 0, 1.2f, 3, 1, m.menuButtons);
			m.starButton = button("starButton", 0, 0, 3, 1, m.menuButtons);
			m.lostButton = button("lostButton", 0, -1.2f, 3, 1, m.menuButtons);
			m.onesideButton = button("onesideButton", 0, -2.4f, 3, 1, m.menuButtons);
			m.highButton = button("highButton", -1.2f, -3.8f, 1, 1, m.menuButtons);
			m.achButton = button("achButton", 1.2f, -3.8f, 1, 1, m.menuButtons);
			m.backButton = button("backButton", 0, 0, 0.5f, 0.5f);
			m.titleObj = text("titleObj", 0, 4.2f);
			m.logoObj = sprite("logoObj", 0, 3, 4, 1.5f);
			m.pointLevel1 = sprite("pointLevel1", -0.3f, -3.2f, 0.2f, 0.2f);
			m.pointLevel2 = sprite("pointLevel2", 0.3f, -3.2f, 0.2f, 0.2f);
			sprite("soon", 0, 0, 3, 1, new GameObject("Levels"));
			sprite("soon2", 0, 0, 3, 1);
		});
		Engine.scene("Game", () =>
		{
			camera();
			new GameObject("mainScript").AddComponent<Game>();
		});

		Resources.add("sprites/atlas/atlas_ui", new Sprite("pointlevel", 0.2f, 0.2f), new Sprite("pointlevelactive", 0.2f, 0.2f),
			new Sprite("levellock", 0.7f, 0.7f), new Sprite("levelopen", 0.7f, 0.7f), new Sprite("leveldone", 0.7f, 0.7f));
		foreach (var n in new[] { "bt_zvuk", "fail_zvuk", "final_zvuk", "portal_zvuk", "star_zvuk", "ui_buttonhover", "um_zvuk", "win_zvuk", "attackEnemy2", "dragCatch", "fullLevel_zvuk" })
			Resources.add("sounds/sfx/" + n, new AudioClip(n, 1));
		for (int k = 1; k <= 3; k++) Resources.add("sounds/music/musicGame" + k, new AudioClip("musicGame" + k, 20 + 10 * k));

		Engine.prefab("main/obj/SFX", () => { var o = new GameObject(); o.AddComponent<AudioSource>(); o.AddComponent<Sounds>(); return o; });
		Engine.prefab("main/obj/Music", () => { var o = new GameObject(); o.AddComponent<AudioSource>(); o.AddComponent<Music>(); return o; });
		Engine.prefab("obj/UI/gameAds", () => { var o = sprite("adsCover", 0, 0, 6, 10); o.transform.position = new Vector3(0, 0, -3); o.AddComponent<AdsGame>(); return o; });
		Engine.prefab("obj/UI/googleS", () => { var o = new GameObject(); o.AddComponent<GoogleS>(); return o; });
		Engine.prefab("main/other/AnyText", () => text("AnyText", 0, 0));
		Engine.prefab("obj/UI/Selectlevel", () => { var o = button("Selectlevel", 0, 0, 0.7f, 0.7f); o.AddComponent<LevelSlot>(); return o; });
		Engine.prefab("obj/BubbleObj", () => { var o = sprite("BubbleObj", 0, 0, 0.6f, 0.6f); o.AddComponent<BubbleGo>(); return o; });
		Engine.prefab("obj/PointObj", () => { var o = sprite("PointObj", 0, 0, 0.05f, 0.05f); o.AddComponent<PointGo>(); return o; });

		Engine.prefab("obj/Hero", () => sprite("Hero", 0, 0, 0.2f, 0.2f));
		Engine.prefab("obj/ExitPoint", () => sprite("ExitPoint", 0, 0, 0.3f, 0.3f));
		Engine.prefab("obj/blockTile", () => sprite("blockTile", 0, 0, 0.2f, 0.2f));
		Engine.prefab("obj/blockTile2", () => sprite("blockTile2", 0, 0, 0.2f, 0.2f));
		Engine.prefab("obj/Star", () => { var o = sprite("Star", 0, 0, 0.2f, 0.2f); o.AddComponent<Star>().sp = o.GetComponent<SpriteRenderer>(); return o; });
		Engine.prefab("obj/capsule", () => { var o = sprite("capsule", 0, 0, 0.2f, 0.2f); o.AddComponent<SpeedDrag>(); return o; });
		Engine.prefab("obj/KeyDoor", () => { var o = sprite("KeyDoor", 0, 0, 0.2f, 0.2f); o.AddComponent<KeyDoor>(); return o; });
		Engine.prefab("obj/Teleport", () => { var o = sprite("Teleport", 0, 0, 0.3f, 0.3f); o.AddComponent<Teleport>(); return o; });
		Engine.prefab("obj/Enemy", () => { var o = sprite("Enemy", 0, 0, 0.3f, 0.3f); o.AddComponent<Enemy>(); return o; });
		Engine.prefab("obj/Enemy2", () =>
		{
			var o = sprite("Enemy2", 0, 0, 0.3f, 0.3f);
			var an = o.AddComponent<Animator>();
			an.lengths["stay"] = 1;
			an.lengths["attack"] = 1;
			an.state = "stay";
			o.AddComponent<Enemy2>();
			return o;
		});
		Engine.prefab("obj/EnemyZone", () => { var o = new GameObject(); o.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f); return o; });
		Engine.prefab("obj/Enemy2Zone", () => sprite("Enemy2Zone", 0, 0, 0.4f, 0.4f));
		Engine.prefab("obj/Arrow", () => { var o = sprite("Arrow", 0, 0, 0.05f, 0.2f); o.AddComponent<Arrow>(); return o; });
		Engine.prefab("obj/UI/tabDef", () => { var o = panel("tabDef", "restart2_bt", "home2_bt"); o.AddComponent<TabDef>(); return o; });
		Engine.prefab("obj/UI/tabWin", () => { var o = panel("tabWin", "restart_bt", "home_bt"); text("score", 0, 0.6f, o); o.AddComponent<TabWin>(); return o; });
		Engine.prefab("obj/UI/tabRate", () => { var o = panel("tabRate", "tabRate1_bt", "tabRate2_bt", "tabRate3_bt"); o.transform.position = new Vector3(0, 0, -2); o.AddComponent<RateGame>(); return o; });
	}
}
