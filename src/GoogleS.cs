using UnityEngine;

/// <summary>
/// Sign-in, leaderboard and achievements through Social. Renamed on Start so Menu and Game can
/// find it by name after scene loads, as AdsGame does.
/// </summary>
public class GoogleS : MonoBehaviour
{

	private string leaderboardId = "leaderboard_total_score";


	void Start()
	{
		this.gameObject.name = "googleS";
		Social.localUser.Authenticate((bool success) => { });
	}


	public void setScore(int n)
	{
		Social.ReportScore(n, leaderboardId, (bool success) => { });
	}

	/// <summary>
	/// Reports achievement n as complete.
	/// </summary>
	public void addAch(int n)
	{
		Social.ReportProgress("achievement_" + n, 100.0, (bool success) => { });
	}

	public void showLeader()
	{
		Social.ShowLeaderboardUI();
	}

	public void showAch()
	{
		Social.ShowAchievementsUI();
	}
}
