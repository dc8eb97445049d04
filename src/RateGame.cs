/*
 * Shows a rate prompt whose three buttons init finds by child name; setLINK must supply the Game
 * before a release is handled. A press records the first hit's instance ID. On release, the first
 * matching button clears the game's pauseForADS and destroys the prompt. Yes and no also store
 * ratedGame as 2, and yes then opens the store page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateGame : DataF {
	private GameObject skin,yesButton,noButton,laterButton;
	private Game _game;

	public void init(){
		skin = gameObject;
		yesButton = skin.transform.Find ("tabRate1_bt").gameObject;
		laterButton = skin.transform.Find ("tabRate2_bt").gameObject;
		noButton = skin.transform.Find ("tabRate3_bt").gameObject;
		_so = GameObject.Find ("SFX").GetComponent<Sounds> ();
	}
	public void setLINK(Game g){
		_game = g;
	}

	void Update(){
		if (Input.GetMouseButtonDown (0)) {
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
			hit = Physics2D.RaycastAll (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			for (iH = 0; iH < hit.Length; iH++) {
				if (hit [iH].collider != null) {
					if (_over(yesButton)) {
						_so.so ("ui_buttonhover");
						keep ("ratedGame",2);
						_game.pauseForADS = false;
						Destroy (skin);
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.GarmeRex.Imbaspin");
						return;
					}
					// Later closes the prompt without storing ratedGame.
					if (_over(laterButton)) {
						_so.so ("ui_buttonhover");
						_game.pauseForADS = false;
						Destroy (skin);
						return;
					}
					if (_over(noButton)) {
						_so.so ("ui_buttonhover");
						keep ("ratedGame",2);
						_game.pauseForADS = false;
						Destroy (skin);
						return;
					}
				}
			}
		}
	}
}
