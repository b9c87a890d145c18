/*
 * Holds one leaderboard row and formats it as a rich-text line in Data. The board name picks the
 * decoration: reward_ boards get a dollar prefix, ratio_ boards a dollar prefix and a /sec suffix,
 * and time boards treat the score as milliseconds formatted by GameManager. The row is tinted when
 * its name equals the current player's name.
 */
using UnityEngine;

//Leaderboard helper class
[System.Serializable]
public class LeaderboardScore {
	public int m_Rank;
	public string m_Name = "Test";
	public int m_Score;

	public string playerName = "Player";
	public string boardName = "reward_max";
	public string prefix = string.Empty;
	public string suffix = string.Empty; //added the '/sec' to second board.

	public LeaderboardScore(){
		
	}

	public LeaderboardScore(string nimi, int tulos, int rankki){
		m_Name = nimi;
		m_Score = tulos;
		m_Rank = rankki;
	}

	public string Data(){

		if(GameManager.Instance!=null){ //moved down from Awake()
			playerName = GameManager.Instance.getPlayerName();
		}

		if(boardName.Contains("reward_")){
			prefix = "$ ";
			suffix = string.Empty;
		}else{
			if(boardName.Contains("ratio_")){
				prefix = "$ ";
				suffix = "/sec";
			}else{
				prefix = string.Empty;
				suffix = string.Empty;
			}
		}

		string scoreValue = string.Empty+m_Score;
		if(boardName.Contains("time_") || boardName.Contains("_time")){
			float scoreSeconds = m_Score;
			// Example: a score of 83450 becomes 83.45 seconds before formatting.
			scoreSeconds /= 1000;
			if(GameManager.Instance!=null){
				scoreValue = GameManager.Instance.formattedTime (scoreSeconds);
			}else{
				scoreValue = ""+scoreSeconds;
			}
		}

		string returnValue = "#"+m_Rank+" "+m_Name+"\t"+ prefix + scoreValue + suffix;

		if(m_Name == playerName){ 
			returnValue = "<color=#00DD33>" +returnValue+ "</color>"; 
		}

		return returnValue; 
	}

}
