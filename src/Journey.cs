/*
 * Records one finished drive between two named points on a map. The constructor uppercases the
 * names and rounds the time, getKey joins map, start and goal into the lookup key, and getInfo
 * builds a rich-text line for listings.
 */
using UnityEngine;

[System.Serializable]
public class Journey {
	public int index;
	public string mapName;
	public string vehicleName;
	public string startName;
	public string goalName;
	public float journeyTime;
	public int driveCount = 1;

	public Journey(string map, string car, string start, string end, float time){
		mapName = map.ToUpper();
		vehicleName = car.ToUpper();
		startName = start.ToUpper();
		goalName = end.ToUpper();
		// Rounds to hundredths: 12.3456 s becomes 1234.56, rounds to 1235, then 12.35.
		journeyTime = Mathf.Round(time*100)/100;
		MyDebug.Log("Finished a heist from: "+start+" to: "+end+", "+time+"s.");
	}

	public float getTime(){
		return journeyTime;
	}

	public string getKey(){
		return mapName+startName+goalName;
	}

	public void UpdateInfo(float time, string car){
		// Stores time and car as given, without the rounding and uppercasing the constructor
		// applies.
		journeyTime = time;
		vehicleName = car;
	}

	public string getInfo(){
		return mapName+": from <color=#FFFF00FF>"+startName+"</color> to <color=#11FF11FF>"+goalName+"</color> "+
			journeyTime+"s <color=#777777FF>("+vehicleName+")</color>. Route driven "+driveCount+" times.";
	}

	public int getDriveCount()
	{
		return driveCount;
	}

	public void setDriveCount(int count)
	{
		driveCount = count;
	}
}
