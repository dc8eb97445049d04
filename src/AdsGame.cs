/*
 * Shows a video ad on request and pauses the linked Game while the ad runs. Each call alternates
 * between two placement ids. While an ad is up the object's own sprite is shown, and
 * HandleShowResult hides it and clears the pause for every result. setLINK must be called before
 * showAds, because showAds writes the Game's pause and failure flags. If the ads service is not
 * initialized yet, showAds only retries initialization and shows nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;


public class AdsGame : MonoBehaviour
{

	private ShowOptions options;
	private Game _game;
	public GameObject skin;

	private bool isReward;
	private string typeVideo;

	private string gameId = "YOUR_UNITY_ADS_GAME_ID";


	void Start()
	{
		Advertisement.Initialize(gameId, false);
		// The overlay sprite is this object's own renderer, hidden here until an ad is shown or
		// fails.
		skin = this.gameObject;
		skin.GetComponent<SpriteRenderer>().enabled = false;
		this.gameObject.name = "gameAds";
	}


	public void setLINK(Game g)
	{
		_game = g;
	}


	public void showAds()
	{
		if (Advertisement.isInitialized)
		{
			if (isReward)
			{
				typeVideo = "rewardedVideo";
			}
			else
			{
				typeVideo = "video";
			}
			// The flip happens before the readiness check, so the placement alternates on every
			// call even when nothing is shown. With isReward starting false, the first call uses
			// video, the second rewardedVideo, and so on.
			isReward = !isReward;

			if (Advertisement.IsReady(typeVideo))
			{
				options = new ShowOptions();
				options.resultCallback = HandleShowResult;
				Advertisement.Show(typeVideo, options);
				_game.pauseForADS = true;
				_game.ADSfail = false;
				skin.GetComponent<SpriteRenderer>().enabled = true;
				 
			}
			else
			{
				
				// When the placement is not ready, the Game is still paused and the overlay shown,
				// but ADSfail is set and ADSfail_time reset to 0 instead of waiting for a result
				// callback.
				skin.GetComponent<SpriteRenderer>().enabled = true;
				_game.pauseForADS = true;
				_game.ADSfail = true;
				_game.ADSfail_time = 0;
			}
		}
		else
		{
			Advertisement.Initialize(gameId, false);
		}
	}


	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			_game.pauseForADS = false;
			skin.GetComponent<SpriteRenderer>().enabled = false;
			 
		}
		else if (result == ShowResult.Skipped)
		{
			_game.pauseForADS = false;
			skin.GetComponent<SpriteRenderer>().enabled = false;

		}
		else if (result == ShowResult.Failed)
		{
			_game.pauseForADS = false;
			skin.GetComponent<SpriteRenderer>().enabled = false;

		}
	}
}
