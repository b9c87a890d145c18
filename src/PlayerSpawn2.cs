using UnityEngine;
using DarkTonic.MasterAudio;

public class PlayerSpawn2 : MonoBehaviour 
{
	
	public GameObject[] respawnSpots;

	private bool playerParented;

	private int debugCar;
	
	private int playerCount = 1;

	private float heightOffset = 0.03f;
	
	void Awake () 
	{
		if(GameManager.Instance == null)
		{
			return;
			
		}
		
		// GameStart runs before the spawn points are registered and before the player is cached.
		GameManager.Instance.GameStart();
		
		// DEBUG for respawns
		respawnSpots = GameObject.FindGameObjectsWithTag("Respawn");
		
		// Falls back to objects tagged ScoreSpawnpoint when no Respawn tags exist.
		if(respawnSpots.Length < 1)
		{
			MyDebug.Log("ei oo tarpeeks spawnpointteja kentassa, testataan kayttaa ryostospotteja sen sijaan pelaajan respawnina..");
			respawnSpots = GameObject.FindGameObjectsWithTag("ScoreSpawnpoint");
		} else
		{
			MyDebug.Log("respawnSpots: " + respawnSpots.Length);			
		}
		
		GameManager.Instance.RegisterSpawnspots(respawnSpots);
		
		// Shuffled after registering, so the player starts at a random spot. At least playerCount
		// spots are needed.
		reshuffle(respawnSpots);
		
		// Forced to one player, whatever value the field held before.
		playerCount = 1;
		
		for(int i = 0; i < playerCount; i++)
		{

			// Spawn cars based on GameManager.Instance.getVehicle(playerID);
			int myCar = GameManager.Instance.getVehicle(i);
			
			// DEBUG
			debugCar = myCar;

			// Look for the ground below the spawn point
			Vector3 spawnPos = respawnSpots[i].transform.position;
			// The ray starts 100 units above the spot so ground higher than the marker is still
			// found. Only a hit on layer 15 counts; otherwise the raw spot is used.
			Vector3 rayStart = spawnPos + Vector3.up * 100;
			RaycastHit groundHit;
			if (Physics.Raycast(rayStart, -Vector3.up, out groundHit) && groundHit.collider.gameObject.layer == 15)
			{
				MyDebug.Log("Ground found.");
				spawnPos = groundHit.point;
			}

			// heightOffset (0.03) lifts the car just off the ground point.
			GameObject car = Instantiate(GameManager.Instance.vehicles[myCar], spawnPos + Vector3.up * heightOffset, respawnSpots[i].transform.rotation);

			// Cache the player in the manager
			GameManager.Instance.CachePlayer(car);
			// Each spawned car carries its own AudioListener.
			car.AddComponent<AudioListener>();
			// The cached spawn spot already includes the ground snap and the height offset.
			GameManager.Instance.CachePlayerSpawnSpot(spawnPos + Vector3.up * heightOffset, respawnSpots[i].transform.rotation);

		}


    }
	
	
	// EXTRA LIFE 1up
	private void ExtraLife()
    {
		// Spawns the chosen vehicle 5 units above the current player with the same rotation, and
		// only then removes the old player.
		GameObject car = Instantiate(GameManager.Instance.vehicles[GameManager.Instance.getVehicle(0)], GameManager.Instance.getPlayerCurrentPos() + Vector3.up * 5, GameManager.Instance.getPlayerTransform().rotation);
		GameManager.Instance.RemoveCurrentPlayer();
		
		// Cache the player in the manager
		GameManager.Instance.CachePlayer(car);
		car.AddComponent<AudioListener>();
        
    }
	
	// DEBUG RESPAWN BY PRESSING SPACE OR FACEBUTTON1 3 TIMES
	private void Respawn()
	{
		// Spawn cars based on GameManager.Instance.getVehicle(playerID);
		debugCar++;
		// Cycles through all vehicles, wrapping back to 0 after the last.
		if(debugCar >= GameManager.Instance.getVehicleCount())
		{
			debugCar = 0;
			
		}

		// Look for the ground below the spawn point and use it if found
		Vector3 spawnPos = respawnSpots[0].transform.position;
		Vector3 rayStart = spawnPos + Vector3.up * 100;
		RaycastHit groundHit;
		if (Physics.Raycast(rayStart, -Vector3.up, out groundHit) && groundHit.collider.gameObject.layer == 15)
		{
			spawnPos = groundHit.point;
		}

		GameObject car = Instantiate(GameManager.Instance.vehicles[debugCar], spawnPos + Vector3.up * heightOffset, respawnSpots[0].transform.rotation);
		GameManager.Instance.RemoveCurrentPlayer();

		// Cache the player in the manager
		GameManager.Instance.CachePlayer(car);
		car.AddComponent<AudioListener>();
		
		
	}
	
	
	private void reshuffle (GameObject[] obut)
	{
		// Fisher–Yates shuffle: each slot swaps with a random slot at or after it, so every order
		// is equally likely. An empty array is left as it is.
		for (int t = 0; t < obut.Length; t ++ )
		{
			GameObject tmp = obut[t];
			int r = Random.Range(t, obut.Length);
			obut[t] = obut[r];
			obut[r] = tmp;
		}
    }


}
