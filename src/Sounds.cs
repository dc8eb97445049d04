/*
 * Loads a fixed set of sound effects from Resources into a name-keyed table once, then plays them
 * by name as one-shots on a single AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Sounds : MonoBehaviour
{

	public AudioSource soundSource;
	private AudioClip soAudio;
	private bool loadEnd;


	Dictionary<string, AudioClip> soArr = new Dictionary<string, AudioClip>();


	public void init()
	{
		if (!loadEnd)
		{
			// DataF.initSound finds this object through the name SFX.
			this.gameObject.name = "SFX";
			soundSource = this.GetComponent<AudioSource>();


			addSounds();


			// The guard stops a second init from re-adding the same keys, which would make Add
			// throw.
			loadEnd = true;
			soundSource.volume = 1;
		}
	}

	void addSounds()
	{
        makeSounds("bt_zvuk");
        makeSounds("fail_zvuk");
        makeSounds("final_zvuk");
        makeSounds("portal_zvuk");
        makeSounds("star_zvuk");
        makeSounds("ui_buttonhover");
        makeSounds("um_zvuk");
        makeSounds("win_zvuk");
        makeSounds("attackEnemy2");
        makeSounds("dragCatch");
        makeSounds("fullLevel_zvuk");

    }

    void makeSounds(string n)
	{
		soAudio = Resources.Load("sounds/sfx/" + n) as AudioClip;
		soArr.Add(n, soAudio);
	}




	//-------------------public menu
	public void so(string s)
	{
		// An unknown name throws KeyNotFoundException, and so2 also scales the volume by n.
		soundSource.PlayOneShot(soArr[s]);
	}

    public void so2(string s, float n)
    {
        soundSource.PlayOneShot(soArr[s],n);
    }


    public void stopS()
    {
        soundSource.Stop();
    }


}
