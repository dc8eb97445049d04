/*
 * Writes default saved progress to PlayerPrefs once per install. initSave runs its body at most
 * once per process through Main.initSaveDone, and it writes defaults only when the marker key is
 * absent. It sets that key afterwards so later launches skip the reset.
 */
using UnityEngine;


public class App
{

	private int i;
	private int i2;
	private int i3;


	public void initSave()
	{
		if (!Main.initSaveDone)
		{
			Main.initSaveDone = true;
			if (PlayerPrefs.HasKey("gameEx_07") == false)
			{
				saveInit();
				PlayerPrefs.SetInt("gameEx_07",1);

            
			}
		}
	}

	private void saveInit()
	{

		for (i = 1; i <= 48; i++)
		{
			PlayerPrefs.SetInt("rally_level_" + i, 0);
			PlayerPrefs.SetInt("rally_done_" + i, 0);
			PlayerPrefs.SetInt("rally_see_" + i, 0);
			PlayerPrefs.SetInt("rally_levelScore_" + i, 0);
		}


		for (i = 1; i <= 48; i++)
		{
			PlayerPrefs.SetInt("star_level_" + i, 0);
			PlayerPrefs.SetInt("star_done_" + i, 0);
			PlayerPrefs.SetInt("star_see_" + i, 0);
			PlayerPrefs.SetInt("star_levelScore_" + i, 0);
		}


        PlayerPrefs.SetInt("rallyScore", 0);
        PlayerPrefs.SetInt("starScore", 0);
        PlayerPrefs.SetInt("IfinityScore", 0);

        // This must come after the loop, which has just written 0 for rally level 1; here that one
        // entry is overridden with 1.
        PlayerPrefs.SetInt("rally_level_1", 1);


        PlayerPrefs.SetInt("ratedGame", 1);
        PlayerPrefs.SetInt("ratedGameTime", 0);
    }



}
