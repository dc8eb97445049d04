/*
 * Boot script that acts 0.1 s after Start. It initializes Main and creates the sound, music, ads
 * and one more object, all kept across scene loads. It then seeds saved data, sets the game mode
 * from isStar, and loads the Game or Menu scene depending on toGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{

	private GameObject ns;
	private App _app;

	[Header("Сразу в игру?")]
	public bool toGame;

	[Header("Звездный режим?")]
	public bool isStar;

    public int Location = 4;

    void Start()
	{
		Invoke("goToGame", 0.1f);
	}

	void goToGame()
	{
		Main.initMain();

        Main.testMode = toGame;

        Main.location = Location;


        // Sounds and Music are initialized here so they take the names SFX and Music, which
        // DataF.initSound looks up in later scenes.
        ns = Instantiate(Resources.Load("main/obj/SFX")) as GameObject;
		ns.GetComponent<Sounds>().init();
		DontDestroyOnLoad(ns);

		ns = Instantiate(Resources.Load("main/obj/Music")) as GameObject;
		ns.GetComponent<Music>().init();
		DontDestroyOnLoad(ns);


		ns = Instantiate(Resources.Load("obj/UI/gameAds")) as GameObject;
		DontDestroyOnLoad(ns);

		ns = Instantiate(Resources.Load("obj/UI/googleS")) as GameObject;
		DontDestroyOnLoad(ns);


		// Runs after Main.initMain, so Main.initSaveDone guards the save seeding for the rest of
		// the process.
		_app = new App();
		_app.initSave();
		Main.soundsAdded = true;


        if (isStar)
        {
            Main.gameMode = 2;
        }
        else
        {
            Main.gameMode = 1;
        }




		if (toGame)
		{
			SceneManager.LoadScene("Game");
		}
		else
		{
            
            SceneManager.LoadScene("Menu");
		}




	}

	

}
