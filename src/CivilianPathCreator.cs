using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;

public class CivilianPathCreator : MonoBehaviour 
{
    public int ID;
	private int vehicleCount = 5;
	public bool blindAgents;
    public bool avoidingAgents;

	public GameObject[] vehicles;
	public GameObject[] rareVehicles;
	public GameObject markeri;

	public Transform[] controlPath;
	
    private RaycastHit hit;	
    private Vector3 floorPosition;

	public LayerMask groundLayer;

	public List<GameObject> waypointList;
	private Vector3 coordinateOnPath;
	private float tempPercent;

	public float segmentLength = 10f;
	private int markerCount = 20;
	private float rayLength = 1200f;
	private float lookAheadAmount = 0.002f;
	private float pathLength;
	private Vector3 tempCoordinateOnPath;

	private float fullPathLength = 1;

	public float heightOffset = 2f;
	
	public bool teleportAfterLast = true;

	public Color gizmoColor = Color.yellow;

	// Cars are placed every Nth marker
	public int everyNth = 7;

	// Draw path with gizmos
	void OnDrawGizmos()
	{
		// Editor preview of the control path.
		iTween.DrawPath(controlPath, gizmoColor);

	}
	
	/// <summary>
	/// Freeride mode removes the whole path before any markers or cars are made.
	/// </summary>
	void Start () 
	{
		// If freeride mode, get rid of these guys
		if (GameManager.Instance.isOmegaMan())
		{
			MyDebug.Log("Remove civilians because of the freeride mode");
			Destroy(gameObject);
			return;
		}


		// Initialize
		fullPathLength = iTween.PathLength(controlPath);
		// One marker per segmentLength of path, with at least one; for example, 95 units at 10
		// gives 9.
		markerCount = (int)Mathf.Floor (fullPathLength / segmentLength);
		if (markerCount < 1)
		{
			markerCount = 1;
		}
		
		Populate();
		InitSpawn();

	}
	
	// Place waypoint markers on the floor along the path
	void Populate()
	{
		// Starts at 1, so no marker sits at the path start; a markerCount of 9 yields at most 8
		// markers, spaced 1/9 apart.
		for(int i = 1; i < markerCount; i++)
		{
			
			float percent = (1f/markerCount) * i;			
			percent = percent % 1;
			
			Vector3 mypos = iTween.PointOnPath(controlPath, percent);

			bool occupied = false;

			// Cast ray thru other's bodies and floor to get the correct transform
			if (Physics.Raycast (mypos, -Vector3.up, out hit, rayLength, groundLayer)) 
			{

				// OverlapSphere
				Collider[] hitColliders = Physics.OverlapSphere(hit.point, 3f);

                // Flag the spot if a civilian or navigation object already occupies it
                if (hitColliders[0])
                {
                    for(int h = 0; h < hitColliders.Length; h++)
    					{
                    
    						if ( hitColliders[h].gameObject.layer == 18 || hitColliders[h].gameObject.layer == 23)
    						{
                                MyDebug.Log("already populated, cancelling...");
    							occupied = true;
    						}
                    
                    }

                }

                floorPosition = hit.point;

			} else
			{
				// When no ground is found within rayLength (1200) on groundLayer, the marker is
				// skipped, so waypointList can be shorter than markerCount.
				continue;
			}

			// A flagged spot is cancelled like a spot without ground.
			if (occupied)
			{
				continue;
			}

			GameObject addMarker = Instantiate(markeri);
			addMarker.transform.position = floorPosition;

			// Aims at a point 0.002 of the path further on, so each marker faces along the path.
			Vector3 reverseTarget = iTween.PointOnPath(controlPath, percent + lookAheadAmount);
			
			Vector3 myreverseDirection = reverseTarget - mypos;
			
			Quaternion lookReverse =  Quaternion.LookRotation(myreverseDirection);
			
			addMarker.transform.rotation = lookReverse;
			
			addMarker.gameObject.name = "waypoint_siviili_" + i;
			
			waypointList.Add(addMarker);
			
		}
		
		// Links are made only after all markers exist, since each one points to the next.
		Setuppaa();
	}

    // Spawn a single car at the first waypoint
    void OneByOneSpawn()
    {
        // Needs at least one waypoint. A rare vehicle is picked 6% of the time, and only when
        // rareVehicles has entries.
        if (vehicles == null || vehicles.Length < 1) return;

        GameObject vehicle = null;
        if (rareVehicles != null && rareVehicles.Length > 0 && Random.value < 0.06f)
        {
            vehicle = Instantiate(rareVehicles[Random.Range(0, rareVehicles.Length)], waypointList[0].transform.position + Vector3.up * heightOffset, waypointList[0].transform.rotation);
        }
        else
        {
            vehicle = Instantiate(vehicles[Random.Range(0, vehicles.Length)], waypointList[0].transform.position + Vector3.up * heightOffset, waypointList[0].transform.rotation);
        }

        if (vehicle != null)

        {
            // Check if there's an NPC script attached to the prefab
            if (vehicle.GetComponent<NPC>() != null)
            {
                // Set ID
                vehicle.GetComponent<NPC>().setID(ID);
                vehicle.GetComponent<NPC>().SetBlindness(blindAgents);
                vehicle.GetComponent<NPC>().SetAvoidance(avoidingAgents);
            }

            // Rename the car for easier testing in unity editor
            vehicle.gameObject.name = "civilianCar_";
        }
    }

    void InitSpawn()
    {
        if (vehicles == null || vehicles.Length < 1) return;

        // Spawn every Nth of the markers
		vehicleCount = (int)Mathf.Floor((float)markerCount / (float)everyNth);

		int counter = 0;

		for(int i = 0; i < markerCount; i++)
        {          
			// Cars go on waypoints whose index divides by everyNth, skipping the last two
			// waypoints; with everyNth 7 and 20 waypoints, that is 0, 7 and 14.
			if (i % everyNth == 0 && i < waypointList.Count - 2)
			{
				counter++;

				GameObject vehicle = null;

					// Normal cars
					vehicle = Instantiate(vehicles[Random.Range(0, vehicles.Length)], waypointList[i].transform.position + Vector3.up * heightOffset, waypointList[i].transform.rotation);

				if (vehicle != null)
				{
					// Check if there's an NPC script attached to the prefab
					if (vehicle.GetComponent<NPC>() != null)
					{
						// Set ID
						vehicle.GetComponent<NPC>().setID(ID);
						vehicle.GetComponent<NPC>().SetBlindness(blindAgents);
						vehicle.GetComponent<NPC>().SetAvoidance(avoidingAgents);
					}

					// Rename the car for easier testing in unity editor
					vehicle.gameObject.name = "civilian_ID" + ID + "_" + counter ;
				}

			}

        }
        
    }

	
	/// <summary>
	/// Each waypoint points to the next, and the last points back to the first, teleporting there
	/// when teleportAfterLast is set.
	/// </summary>
	void Setuppaa ()
	{
		// Setup the waypoint path
		for(int i = 0; i < waypointList.Count; i++)
		{
			bool teleport = false;
			int next = i+1;
			if(next >= waypointList.Count)
			{
				teleport = teleportAfterLast;
				next = 0;
			}
			
                // Every marker prefab must carry a Waypoint component.
                waypointList[i].GetComponent<Waypoint>().SetNextTarget(ID, waypointList[next], teleport);
			
		}


	}

}
