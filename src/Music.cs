/*
 * Plays three game tracks loaded once by init, cycling 1, 2, 3 and wrapping back to 1. musicStart
 * picks a random first track and schedules setNewMusic for when the clip ends. Each setNewMusic
 * call advances a track and reschedules itself, and removeMusic stops playback and cancels that
 * chain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Music : MonoBehaviour
{

	public AudioSource musicSource;
	private bool loadEnd;
	private AudioClip soAudio;
	private int i;
    private bool musicMenu;
    private float volumeTarget;


    private float houseTime;
    private bool goUpMode;





    Dictionary<string, AudioClip> soArr = new Dictionary<string, AudioClip>();


	public void init()
	{
		if (!loadEnd)
		{
			this.gameObject.name = "Music";
			musicSource = this.GetComponent<AudioSource>();
			// Looping is off because tracks advance through the Invoke chain rather than
			// repeating.
			musicSource.loop = false;
			makeSound("musicGame1");
			makeSound("musicGame2");
			makeSound("musicGame3");
			loadEnd = true;
			musicSource.volume = 1;
		}
	}




	void makeSound(string n)
	{
		soAudio = Resources.Load("sounds/music/" + n) as AudioClip;
		// A second load of the same name would make Add throw, which the loadEnd guard in init
		// prevents.
		soArr.Add(n, soAudio);
	}


	//------------public mux
	public void removeMusic()
	{
        musicMenu = false;
        musicSource.time = 0;
        musicSource.Stop();
        CancelInvoke("setNewMusic");
	}


    private int existMusic;
    void setNewMusic()
    {
        musicSource.Stop();
        existMusic += 1;
        // After track 3 the counter wraps, so 3 is followed by 1.
        if (existMusic> 3)
        {
            existMusic = 1;
        }
        musicSource.clip = soArr[("musicGame") + existMusic];
        musicSource.Play();
        Invoke("setNewMusic", musicSource.clip.length);
    }




    public void musicStart(string s)
	{
		// While music runs, repeated calls do nothing, so the current track is not restarted;
		// removeMusic resets this flag.
		if (musicMenu == false)
		{

            // The integer Range excludes its upper bound, so the first track is 1, 2 or 3.
            existMusic = Random.Range(1, 4);

            musicSource.clip = soArr[("musicGame") + existMusic];

            musicSource.Play();
			musicMenu = true;

            Invoke("setNewMusic", musicSource.clip.length);
        }
	}


}
