using UnityEngine;

/// <summary>
/// One slot of the Menu's level strip: the level id, its sprite (locked, open or target met) and a
/// UI text with the number and the target.
/// </summary>
public class LevelSlot : DataF {
	public int id;
	public GameObject skin;
	private GameObject textObj;

	/// <summary>
	/// Places the slot on a 6 x 4 grid; page two lies one screen width to the right. The slot
	/// starts hidden, since the main page shows none.
	/// </summary>
	public void init(int row, int col, int page){
		skin = gameObject;
		id = (page - 1) * 24 + (row - 1) * 6 + col;
		setExactPos (skin, (col - 3.5f) * 0.85f + (page - 1) * 2.0f * Main.rCornerX, 2.2f - (row - 1) * 1.2f);
		textObj = _text ("Canvas");
		updatePos ();
		setMode (false);
	}

	public void setMode(bool n){
		skin.SetActive (n);
		textObj.SetActive (n);
	}

	/// <summary>
	/// Puts the text back on the slot after the strip moves.
	/// </summary>
	public void updatePos(){
		textObj.transform.position = skin.transform.position;
	}

	/// <summary>
	/// Mode 1 reads the "rally_" saves, mode 2 the "star_" ones; n is the level's target score.
	/// </summary>
	public void setN(int mode, int n){
		tx = (mode == 1) ? "rally_" : "star_";
		if (save (tx + "level_" + id) == 0) {
			_sp (skin, "sprites/atlas/atlas_ui", "levellock");
		} else if (save (tx + "levelScore_" + id) >= n) {
			_sp (skin, "sprites/atlas/atlas_ui", "leveldone");
		} else {
			_sp (skin, "sprites/atlas/atlas_ui", "levelopen");
		}
		textObj.GetComponent<UnityEngine.UI.Text> ().text = id + "\n" + n;
	}
}
