/*
 * Serializable record of one trophy level with index, names, XP threshold, level, description and
 * type, read through getters.
 */
using UnityEngine;
[System.Serializable]
public class TrophyStep
{
    
	public int index;
    public string nickname = "empty";
	public string savename = "empty";
	public int xpStep;
	public int myLevel;
    public string description = "?";
    public int type;
    
	//***** Constructor *****//
	public TrophyStep(int indeksi, string nam, int step)
	{
		index = indeksi;
		nickname = nam;
        savename = nam;
		xpStep = step;
		myLevel = indeksi + 1;
	}

    public int getIndex()
    {
        return index;
    }

    public string getName()
    {
        return nickname;
    }

    public int getStep()
    {
        return xpStep;
    }

    public int getLevel()
    {
        return myLevel;
    }

    public string getDescription()
    {
        return description;
    }


}
