/*
 * Holds Journey records and finds them by position or by the map, start and goal key. findEntryKey
 * returns the index of a matching route, UpdateEntry puts a new record at that index and carries
 * over the old drive count plus one, and AddEntry appends.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class JourneyBook {

	//2017.12.09: List-conversion :
	public List<Journey> myJourneyBook;

	public JourneyBook(){
		//2017.12.09: List-conversion :
		myJourneyBook = new List<Journey>();
	}
	public string getData(){
		string returnValue = string.Empty;
		for(int i=0; i<myJourneyBook.Count; i++){
			returnValue += myJourneyBook[i].getInfo();
			returnValue += "\n";
		}
		return returnValue;
	}

	public void Listing(){
		MyDebug.Log(getData()); 
	}

	public float getTime(int id){
		// An index past the end returns 0 here and null in getEntry; a negative index throws.
		if(id<myJourneyBook.Count){
			return myJourneyBook[id].getTime();
		}else {
			return 0; //time with invalid value.
		}
	}

	public Journey getEntry(int id){
		if(id<myJourneyBook.Count){
			return myJourneyBook[id];
		}
		else 
			return null;
	}

	public void AddEntry(Journey uusi){
		myJourneyBook.Add(uusi);
	}

	public void UpdateEntry(int i, Journey replacement){
		if(i<myJourneyBook.Count){
			// Example: an entry driven 3 times, replaced by a new Journey whose driveCount is 1,
			// ends up with 4.
			int temp = myJourneyBook[i].getDriveCount()+1; 
			myJourneyBook[i] = replacement;
			myJourneyBook[i].setDriveCount(temp);
		}
	}
	
	public int findEntryKey(string avain){
		// Stays 9999 when no key matches; with duplicate keys the last match wins, because the
		// loop does not stop early.
		int returnValue = 9999;

		for(int i=0; i<myJourneyBook.Count; i++){
			if(myJourneyBook[i].getKey()==avain){
				MyDebug.Log("Previous journey in this map found with same start and end points.");
				returnValue = i;
			}
		}

		return returnValue;
	}
}
