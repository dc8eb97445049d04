/*
 * Drives an end-of-level panel with restart and home buttons, which init finds using againName and
 * homeName. init also hides the panel and disables this component, so Update stops running.
 * setLINK must run before the component is enabled. Input is ignored while the linked Game has
 * pauseForADS or ADSfail set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TabDef : DataF {
	private GameObject skin,againButton,homeButton;
	private Game _game;
	protected string againName = "restart2_bt", homeName = "home2_bt";

	public void init(){
		skin = gameObject;
		againButton = skin.transform.Find (againName).gameObject;
		homeButton = skin.transform.Find (homeName).gameObject;
		setMode (false);
		enabled = false;
		_so = GameObject.Find ("SFX").GetComponent<Sounds> ();
	}
	public void setLINK(Game g){
		_game = g;
	}

	public void setMode(bool n){
		skin.SetActive (n);
		againButton.SetActive (n);
		homeButton.SetActive (n);
	}

	void Update(){
		if(!_game.pauseForADS && !_game.ADSfail) {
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
						// Restart disables the panel again after restartLevel, while home calls
						// setAdsData before loading Menu.
						if (_over(againButton)) {
							_so.so ("ui_buttonhover");
							_game.restartLevel ();
							setMode (false);
							enabled = false;
							return;
						}
						if (_over(homeButton)) {
							_so.so ("ui_buttonhover");
							_game.setAdsData ();
							SceneManager.LoadScene ("Menu");
							return;
						}

					}
				}
			}
		}
	}
}
