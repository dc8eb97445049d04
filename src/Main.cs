/*
 * Process-wide static settings and state shared across scenes, plus List extension helpers.
 * initMain runs its body once per process. It turns vsync off, caps the frame rate at 30, and
 * stores the camera's world-space screen edges, so Camera.main must exist on the first call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public static class Main
{

	//---------camera----------
	public static float rCornerX;
	public static float lCornerX;
	public static float upCornerY;
	public static float downCornerY;


	//--------settings-------
	public static int location = 1;
    public static int gameMode = 1;


    //------------other----
    public static int timeAds;
    public static int nOfDeath;
    public static int firstAds;
    public static int toChose;
    public static bool soundsAdded;
    public static bool init;
    public static bool initSaveDone;
    public static bool testMode;


    public static void initMain()
	{

		if (!init)
		{
			init = true;
			

			
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = 30;

			// The edges are computed only once, so later resolution or camera changes are not
			// reflected. For example, an orthographic camera of size 5 at y = 0 gives upCornerY 5
			// and downCornerY -5.
			rCornerX = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)).x;
			lCornerX = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).x;
			upCornerY = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)).y;
			downCornerY = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).y;
		}


	}


	/// <summary>
	/// AddMany takes elements inline as params, while AddMany2 takes an existing list; both append
	/// in order.
	/// </summary>
	public static void AddMany<T>(this List<T> list, params T[] elements)
	

	{
		list.AddRange(elements);
	}

	

	public static void AddMany2<T>(this List<T> list, List<T> elements)
	{
		list.AddRange(elements);
	}

}
