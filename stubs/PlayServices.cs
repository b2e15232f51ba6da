// Stand-in for the Google Play Games services plug-in (GooglePlayConnection, GPConnectionState,
// GooglePlayManager): connecting succeeds at once; submitted scores and unlocked achievements are
// kept and printed, and the Show*UI calls print what would open.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

/// <summary>
/// GooglePlayConnection.Instance and SA.Common.Pattern.Singleton&lt;GooglePlayConnection&gt;.Instance
/// are the same object.
/// </summary>
public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState State {
		get { return state; }
	}

	public void Connect ()
	{
		if (state == GPConnectionState.STATE_CONNECTED) {
			return;
		}
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log ("[Play Games] Player signed in");
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	/// <summary>
	/// The last score submitted to each leaderboard, by leaderboard id.
	/// </summary>
	public readonly Dictionary<string, long> SubmittedScores = new Dictionary<string, long> ();

	/// <summary>
	/// The achievements unlocked, in unlocking order, each once.
	/// </summary>
	public readonly List<string> UnlockedAchievements = new List<string> ();

	public void SubmitScoreById (string leaderboardId, long score)
	{
		SubmittedScores[leaderboardId] = score;
		Debug.Log ("[Play Games] Score " + score + " submitted to leaderboard " + leaderboardId);
	}

	public void UnlockAchievementById (string achievementId)
	{
		if (!UnlockedAchievements.Contains (achievementId)) {
			UnlockedAchievements.Add (achievementId);
		}
		Debug.Log ("[Play Games] Achievement unlocked: " + achievementId);
	}

	public void ShowLeaderBoardsUI ()
	{
		Debug.Log ("[Play Games] Leaderboards shown");
	}

	public void ShowAchievementsUI ()
	{
		Debug.Log ("[Play Games] Achievements shown");
	}
}
