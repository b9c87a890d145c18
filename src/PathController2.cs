/*
 * Spawns and recycles cars that follow a ring of waypoint objects laid along an iTween path. Awake
 * sizes the arrays from the path length, CreateWaypoints drops a waypoint on the ground under each
 * evenly spaced path point and links them into a loop, and Populate fills the pool with inactive
 * cars aimed at the next waypoint. Every spawnDelay seconds Update finds the waypoint nearest the
 * player and walks back to one out of view, and PlaceAgain reactivates a pooled car there if the
 * spot is clear. Each step uses the arrays the one before it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathController2:MonoBehaviour {
   public GameObject[] common;
   public GameObject[] uncommon;
   public GameObject[] rare;
   public Transform[] controlPath;
   RaycastHit hit;
   Vector3 floorPosition;
   Vector3 coordinateOnPath;
   public LayerMask groundLayer;
   public float uncommonProbability = 0.21f;
   public float rareProbability = 0.1f;
   public int spawnCount = 20;
   public float rayLength = 1200.0f;
   public List<GameObject> pooledObjects;
   float tempPercent;
   float pathLength;
   Vector3 tempCoordinateOnPath;
   public float heightOffset = 2.0f;
   public float spawnDelay = 1.0f;
   float lastSpawn = 1.0f;
   Vector3[] sijainnitMaassa;
   public int sijaintienMaara = 10; // kuinka monen positionin maan pinnan löytäminen on yhtenä spawnauksen laskentapäätöksenä
   int lahinIndex;
   int outOfVisionIndex;
   GameObject[] waypointit;
   public GameObject waypointti;
   public float waypointDist = 10.0f;
   bool areaClear;

   void Awake() {
      float pathLength = iTween.PathLength(controlPath);
      // One waypoint per waypointDist units: a 236-unit path with spacing 10 gives 23.6, rounded
      // to 24.
      sijaintienMaara=(int)Mathf.Round(pathLength/waypointDist);
      sijainnitMaassa = new Vector3[sijaintienMaara];
      waypointit = new GameObject[sijaintienMaara];
   }

   void OnDrawGizmos() {
      iTween.DrawPath(controlPath,Color.yellow);
   }

   void Start() {

      if (common.Length<1) {
         Debug.Log("no prefabs set");
         Destroy(this);
         enabled=false;
         return;
      }

      CreateWaypoints();
      Populate();

   }

   void CreateWaypoints() {
{
      int found = 0;
      for (int i=0;i<sijaintienMaara;i++) {
         float percent = (float)i/(float)sijaintienMaara;
         Vector3 coordinateOnPath = iTween.PointOnPath(controlPath,percent);
         // A point without ground below gets no waypoint. The found ones fill the arrays from the
         // front, and the arrays are cut to their count, so the linking below skips the gap.
         if (Physics.Raycast(coordinateOnPath,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
            Vector3 pos = hit.point;
            sijainnitMaassa[found]=pos;
            GameObject newWaypoint = Instantiate(waypointti,pos,Quaternion.identity);
            newWaypoint.name="waypoint_"+i;
            waypointit[found++]=newWaypoint;
         }
      }
      System.Array.Resize(ref sijainnitMaassa,found);
      System.Array.Resize(ref waypointit,found);
}

      // Linking runs on the trimmed arrays, so a missing ground point leaves no hole in the ring;
      // with 24 waypoints, index 23 targets index 0.
      for (int j=0; j<waypointit.Length; j++) {
         if (j+1<waypointit.Length) {
            waypointit[j].GetComponent<Waypoint>().nextTarget=waypointit[j+1].transform;
         }
         else {
            waypointit[j].GetComponent<Waypoint>().nextTarget=waypointit[0].transform;
         }
      }
      waypointit[waypointit.Length-1].GetComponent<Waypoint>().teleport=true;
   }

   int FindClosestNode() {

      int id = -1;
      float closestDistanceSqr = Mathf.Infinity;
      Vector3 currentPosition = GameManager.Instance.getPlayerCurrentPos();
      // Searches only waypoints that found ground, so lahinIndex also indexes waypointit; equal
      // distances keep the earlier one.
      foreach (Vector3 potentialTarget in sijainnitMaassa) {
         id++;

         Vector3 directionToTarget =  potentialTarget  - currentPosition;
         float dSqrToTarget = directionToTarget.sqrMagnitude;
         if (dSqrToTarget<closestDistanceSqr) {
            closestDistanceSqr=dSqrToTarget;
            lahinIndex=id;
         }
      }
      Debug.Log("closest to player: "+lahinIndex);
      return lahinIndex;
   }

   void Update() {
      if (GameManager.Instance.isGameOver()) {
         return;
      }
      if (Time.time>spawnDelay+lastSpawn) {
         Debug.Log("spawn next");
         FindClosestNode();
         outOfVisionIndex = lahinIndex;
         // Walks back round the loop from the nearest waypoint to the first one not currently
         // visible. When all are visible, the spawn is at the one after the nearest.
         for (int k=0;k<waypointit.Length;k++) {
            // Adding the length before the modulo keeps the index non-negative: with 24 waypoints
            // and lahinIndex 2, k = 0…3 visits 2, 1, 0, 23.
            int i = (lahinIndex-k+waypointit.Length)%waypointit.Length;
            outOfVisionIndex = i;
            // A waypoint without a CurrentVisibility component counts as out of view.
            if (!waypointit[i].GetComponent<CurrentVisibility>() || !waypointit[i].GetComponent<CurrentVisibility>().isVisible) {
               break;
            }
         }
         // Spawns at the out-of-view waypoint, and PlaceAgain aims the car from there too.
         floorPosition = waypointit[outOfVisionIndex].transform.position;

         CheckIfAreaClear();
         if (areaClear) {
            PlaceAgain();
         }

         // Updated whether or not a car was placed, so the next attempt waits a full spawnDelay.
         lastSpawn = Time.time;
      }
   }

   void CheckIfAreaClear() {
      areaClear = true;
      float overLapSphereSize = 5.0f;
      Collider[] hitColliders = Physics.OverlapSphere(floorPosition,overLapSphereSize);
      foreach (Collider col in hitColliders) {


         // Checks both the collider and its root against the tags and against layers 18 and 23,
         // within 5 units, wider than Populate's 3.
         if (col.transform.root.gameObject.tag=="Civilian" || col.transform.root.gameObject.tag=="Enemy" || col.transform.root.gameObject.layer==18 || col.transform.root.gameObject.layer==23 ||
             col.gameObject.tag=="Civilian" || col.gameObject.tag=="Enemy" || col.gameObject.layer==18 || col.gameObject.layer==23) {
            MyDebug.Log("spawnspot crowded, cancelling.."+col.transform.root.gameObject.name);
            areaClear=false;
         }
      }

   }

   public void PlaceAgain() {
      GameObject disabledCar = GetPooledObject();

      if (disabledCar==null) {
         return;
      }

      Vector3 dirToTarget = Vector3.one;

      // The car faces the next waypoint; from the last index it aims at index 1 rather than 0.
      if (outOfVisionIndex+1<waypointit.Length) {
         dirToTarget=waypointit[outOfVisionIndex+1].transform.position-waypointit[outOfVisionIndex].transform.position;
      }
      else {
         dirToTarget=waypointit[1].transform.position- waypointit[outOfVisionIndex].transform.position;
      }

      Quaternion wantedRot = Quaternion.LookRotation(dirToTarget);
      disabledCar.transform.rotation=wantedRot;
      disabledCar.transform.position=floorPosition+Vector3.up*heightOffset;
      disabledCar.SetActive(true); // aseta waypoint/targetti npc:n waypoint listaan
      if (outOfVisionIndex+1<waypointit.Length) {
         // NPC.target is set after activation and uses the same next waypoint as the facing above.
         disabledCar.GetComponent<NPC>().target=waypointit[outOfVisionIndex+1].transform;
      }
      else {
         disabledCar.GetComponent<NPC>().target=waypointit[1].transform;
      }
      disabledCar.SendMessage("Reset");
   }

   public GameObject GetPooledObject() {

      for (int i=0;i<pooledObjects.Count;i++) {
         if (!pooledObjects[i].activeInHierarchy) {
            return pooledObjects[i];
         }
      }
      return null;
   }

   void Populate() {

      // The clamp keeps i + 1 inside the array, so each car targets the waypoint after its own; 24
      // waypoints allow at most 23 cars, on waypoints 0 to 22.
      if (spawnCount>waypointit.Length-1) {
         spawnCount=waypointit.Length-1;
      }

      for (int i=0;i<spawnCount;i++) {

         bool conflict = false;
         int hit2Count = 0;

         Collider[] hits = Physics.OverlapSphere(waypointit[i].transform.position,3.0f);

         for (;hit2Count<hits.Length;hit2Count++) {
            // A collider on layer 18 or 23 within 3 units skips this waypoint, leaving it empty at
            // start.
            if (hits[hit2Count].gameObject.layer==18 || hits[hit2Count].gameObject.layer==23) {
               MyDebug.Log("already populated, cancelling...");
               conflict=true;
            }
         }
         floorPosition = waypointit[i].transform.position;

         if (conflict) {
            continue;
         }

         GameObject newCar;

         // The length checks let an empty tier fall through to the next roll, ending at common,
         // which Start has checked is non-empty.
         if (Random.value<rareProbability&&rare.Length>0) {
            newCar = Instantiate(rare[Random.Range(0,rare.Length)]);
         }
         else if (Random.value<uncommonProbability&&uncommon.Length>0) {
            newCar = Instantiate(uncommon[Random.Range(0,uncommon.Length)]);
         }
         else {
            newCar = Instantiate(common[Random.Range(0,common.Length)]);
         }
         newCar.transform.position=floorPosition+Vector3.up*heightOffset;
         Vector3 dirToTarget = Vector3.one;
         if (i+1<waypointit.Length) {
            dirToTarget=waypointit[i+1].transform.position-waypointit[i].transform.position;
         }
         else {
            dirToTarget=waypointit[1].transform.position-waypointit[0].transform.position;
         }
         Quaternion wantedRot = Quaternion.LookRotation(dirToTarget);
         newCar.transform.rotation=wantedRot;

         newCar.gameObject.name="civiili_"+i;
         if (i+1<waypointit.Length) {
            newCar.GetComponent<NPC>().target=waypointit[i+1].transform;
         }
         else {
            newCar.GetComponent<NPC>().target=waypointit[1].transform;
         }
         // Cars start inactive, so they appear only when Update's PlaceAgain picks them from the
         // pool.
         newCar.SetActive(false);
         pooledObjects.Add(newCar);

      }
   }
}
