/*
 * Draws a debug panel of seven OnGUI buttons that call GPManager.Instance. Nothing is drawn until
 * the singleton exists. Each button is 250 by 200 pixels with a 10-pixel margin.
 */
using UnityEngine;

public class GPTester : MonoBehaviour {

	int padding = 10;
	int buttonWidth = 250;
	int buttonHeight = 200;
	void OnGUI() 
	{
		if(GPManager.Instance==null)
		{
			return;
		}
		// The label calls IsUserAuthenticated again every frame, so it always shows the current
		// sign-in state. The x position is (Screen.width + buttonWidth) / 2, which gives 665 on a
		// 1080-wide screen.
		if (GUI.Button (new Rect ((Screen.width+buttonWidth)/2, padding, buttonWidth, buttonHeight), "SIGN IN,\nsigned: " + GPManager.Instance.IsUserAuthenticated()))
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.SignIn();
			}
		}
		if (GUI.Button (new Rect ((Screen.width+buttonWidth)/2, Screen.height-buttonHeight - padding, buttonWidth, buttonHeight), "SIGN OUT,\nsigned: " + GPManager.Instance.IsUserAuthenticated()))
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.SignOut();
			}
		}
		if (GUI.Button (new Rect (padding, padding, buttonWidth, buttonHeight), "REPORT SCORE"))
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.ReportScore("YOUR_LEADERBOARD_ID", 12345);
			}
		}
		if (GUI.Button (new Rect (Screen.width-buttonWidth - padding, padding, buttonWidth, buttonHeight), "REPORT ACHIEVEMENT"))
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.ReportAchievementProgress("YOUR_ACHIEVEMENT_ID", 100f);
			}
		}
		// The second row starts at y = 10 + 10 + 200 = 220.
		if (GUI.Button (new Rect (padding, padding + padding + buttonHeight, buttonWidth, buttonHeight), "SHOW\nLEADERBOARD"))
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.ShowScores("YOUR_LEADERBOARD_ID");
			}
		}
		if (GUI.Button (new Rect (Screen.width-buttonWidth - padding, padding + padding + buttonHeight, buttonWidth, buttonHeight), "SHOW\nACHIEVEMENTS"))
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.ShowAchievementUI();
			}
		}
		// The label shows the rank text that LoadRank and DidLoadLeaderboard write: "...", "..",
		// ".", "N/A" or "#n".
		if (GUI.Button (new Rect (padding, Screen.height-padding-buttonHeight, buttonWidth, buttonHeight), "GET RANK\n" +PlayerPrefs.GetString("YOUR_LEADERBOARD_ID_rank"))) //(left, bottom) aligned
		{
			if (GPManager.Instance != null)
			{
				GPManager.Instance.LoadRank("YOUR_LEADERBOARD_ID");
			}
		}
	}
}
