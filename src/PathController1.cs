/*
 * Spawns and recycles cars that follow an iTween path with PathAgent1. Start builds the pool
 * through Populate, spreading instances of randomly weighted prefabs along the main or alternative
 * path. Every spawnDelay seconds Update picks a path, samples ground points along it, finds the
 * one nearest the player and offsets from it by a tenth of the path; if that spot is clear,
 * PlaceAgain moves an inactive pooled car there and sends it Reset. controlPath is shared state:
 * each spawn or placement switches it, and the later steps read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathController1:MonoBehaviour {
   public GameObject[] common;
   public GameObject[] uncommon;
   public GameObject[] rare;
   public Transform[] controlPath;
   public Transform[] pathMain;
   public Transform[] pathAlt;
   public float pathPosition;
   RaycastHit hit;
   Vector3 floorPosition;
   Vector3 coordinateOnPath;
   public LayerMask groundLayer;
   public float pathPercent;
   public float uncommonProbability = 0.21f;
   public float rareProbability = 0.1f;
   public int spawnCount = 20;
   public float speed = 0.018f;
   public float rayLength = 1200.0f;
   public List<GameObject> pooledObjects;
   float tempPercent;
   float pathLength;
   float lookAheadAmount = 0.002f;
   Vector3 tempCoordinateOnPath;
   public float heightOffset = 2.0f;
   float spawnDelay = 0.66f;
   float lastSpawn = 1.0f;
   public float altPathProbability = 0.2f;
   Vector3[] sijainnitMaassa;
   int sijaintienMaara = 10; // kuinka monen positionin maan pinnan löytäminen on yhtenä spawnauksen laskentapäätöksenä
   int lahinIndex;
   bool areaClear;


   void Awake() {
      // The path set in the inspector becomes the main path, since controlPath itself is
      // reassigned at every spawn.
      pathMain = controlPath;
      sijainnitMaassa = new Vector3[sijaintienMaara];


   }

   void OnDrawGizmos() {
      iTween.DrawPath(controlPath,Color.yellow);

      if (pathAlt.Length>0) {
         iTween.DrawPath(pathAlt,Color.red);
      }
   }

   void Start() {

      // Without an alternative path, both random choices use the main one.
      if (pathAlt.Length<1) {
         pathAlt=pathMain;
      }

      if (common.Length<1) {
         MyDebug.Log("no prefabs set");
         // Destroy takes effect at the end of the frame, so the component is switched off and
         // Start returns here rather than let Update or Populate meet an empty common array.
         Destroy(this);
         enabled=false;
         return;
      }

      // Missing rarity tiers fall back one step: uncommon to common, and rare to uncommon, which
      // may already be common.
      if (uncommon.Length<1) {
         uncommon=common;
      }
      if (rare.Length<1) {
         rare=uncommon;
      }


      float pathLength = iTween.PathLength(controlPath);
      float uniformSpacing = pathLength/(float)spawnCount;
      // The delay is the time to cover one spacing at speed: a 400-unit path with spawnCount 20
      // gives 20 / 0.018 ≈ 1111 seconds.
      spawnDelay=uniformSpacing/speed;
      Populate();

   }

   void ClosestToPlayer() {

{
      // Samples at percent 0, 0.1 … 0.9 for 10 points; an index whose ray misses keeps the value
      // stored earlier.
      for (int i=0;i<sijaintienMaara;i++) {
         float percent = (float)i/(float)sijaintienMaara;
         Vector3 coordinateOnPath = iTween.PointOnPath(controlPath,percent);
         if (Physics.Raycast(coordinateOnPath,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
            Vector3 pos = hit.point;
            sijainnitMaassa[i]=pos;
         }
      }
}


      FindClosestNode();
   }

   int  FindClosestNode() {

      int id = -1;
      float closestDistanceSqr = Mathf.Infinity;
      Vector3 currentPosition = GameManager.Instance.getPlayerCurrentPos();
      foreach (Vector3 potentialTarget in sijainnitMaassa) {
         id++;

         Vector3 directionToTarget =  potentialTarget  - currentPosition;
         float dSqrToTarget = directionToTarget.sqrMagnitude;
         if (dSqrToTarget<closestDistanceSqr) {
            closestDistanceSqr=dSqrToTarget;
            // Update reads lahinIndex rather than the return value; on equal distances the earlier
            // index is kept.
            lahinIndex=id;
         }
      }
      return lahinIndex;
   }

   void Update() {
      if (GameManager.Instance.isGameOver()) {
         return;
      }
      if (Time.time>spawnDelay+lastSpawn) {

         // valitse jommalle kummalle polulle :)
         if (Random.value>altPathProbability) {
            controlPath = pathMain;
         }
         else {
            controlPath = pathAlt;
         }

         ClosestToPlayer();
         // Worked case: lahinIndex 3 gives 0.3, then 0.2 or 0.4 at random; index 0 stepping back
         // gives −0.1, clamped to 0.005, and index 9 stepping forward reaches 1.0, moved to 0.9.
         tempPercent = (float)lahinIndex/ (float)sijaintienMaara;

         if (Random.value>0.5f) {
            tempPercent-=0.1f;
         }
         else {
            tempPercent+=0.1f;
         }

         if (tempPercent<0.005f) {
            tempPercent = 0.005f;
         }
         if (tempPercent >= 1.0f) {
            tempPercent = 0.9f;
         }
         pathLength = iTween.PathLength(controlPath);
         tempCoordinateOnPath = iTween.PointOnPath(controlPath,tempPercent);

         if (Physics.Raycast(tempCoordinateOnPath,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
            floorPosition = hit.point;
            CheckIfAreaClear();
            if (areaClear) {
               PlaceAgain();
            }

         }

         // Set even when no car was placed, so a blocked spot waits a full delay before the next
         // try.
         lastSpawn = Time.time;
      }
   }

   void CheckIfAreaClear() {
      areaClear = true;
      float overLapSphereSize = 3.0f;
      Collider[] hitColliders = Physics.OverlapSphere(floorPosition,overLapSphereSize);
      foreach (Collider col in hitColliders) {


         // Only the root object's tag is checked, within 3 units of the ground point.
         if (col.transform.root.gameObject.tag=="Civilian" || col.transform.root.gameObject.tag=="Enemy") {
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
      // A point 0.2% further along the path gives the facing direction. The car takes the path
      // picked for this spawn, which may differ from the one it got in Populate.
      Vector3 secondPoint = iTween.PointOnPath(controlPath,tempPercent+lookAheadAmount);
      Vector3 dirToTarget = secondPoint - tempCoordinateOnPath;
      Quaternion wantedRot = Quaternion.LookRotation(dirToTarget);
      disabledCar.transform.rotation=wantedRot;
      disabledCar.transform.position=floorPosition+Vector3.up*heightOffset;
      PathAgent1 pa = disabledCar.GetComponent<PathAgent1>();
      pa.controlPath=controlPath;
      pa.pathLength=pathLength;
      // pathPosition and pathPercent agree, so the agent resumes from the spawn point and adds its
      // own steps of seekFrequency × speed from there.
      pa.pathPosition=pathLength*tempPercent;
      pa.pathPercent=tempPercent;
      pa.speed=speed;
      disabledCar.SetActive(true);

      disabledCar.SendMessage("Reset");
   }

   public GameObject GetPooledObject() {

      for (int i=0;i<pooledObjects.Count;i++) {
         // Returns the first inactive car in list order, or null when every pooled car is active,
         // and then the spawn is skipped.
         if (!pooledObjects[i].activeInHierarchy) {
            return pooledObjects[i];
         }
      }
      return null;
   }

   void Populate() {

      // Starting at 1 leaves percent 0 empty, so spawnCount 20 makes at most 19 cars, at percents
      // 0.05, 0.10 … 0.95.
      for (int i=1;i<spawnCount;i++) {


         // valitse jommalle kummalle polulle :)
         if (Random.value>altPathProbability) {
            controlPath = pathMain;
         }
         else {
            controlPath = pathAlt;
         }
         float percent = (1.0f/(float)spawnCount*i)%1.0f;
         Vector3 coordinateOnPath = iTween.PointOnPath(controlPath,percent);
         bool conflict = false;
         int hit2Count = 0;
         if (Physics.Raycast(coordinateOnPath,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
            Collider[] hits = Physics.OverlapSphere(hit.point,3.0f);
            if (hits[0]) {
               for (;hit2Count<hits.Length;hit2Count++) {
                  // Any collider on layer 18 or 23 within 3 units of the ground point cancels this
                  // slot.
                  if (hits[hit2Count].gameObject.layer==18 || hits[hit2Count].gameObject.layer==23) {
                     MyDebug.Log("already populated, cancelling...");
                     conflict=true;
                  }
               }
            }
            floorPosition = hit.point;
         }
         else {
            continue;
         }

         if (conflict) {
            continue;
         }

         GameObject newCar;

         // Two independent rolls: with the defaults, rare is 0.1, uncommon 0.9 × 0.21 = 0.189, and
         // common the remaining 0.711.
         if (Random.value<rareProbability) {
            newCar = Instantiate(rare[Random.Range(0,rare.Length)]);
         }
         else if (Random.value<uncommonProbability) {
            newCar = Instantiate(uncommon[Random.Range(0,uncommon.Length)]);
         }
         else {
            newCar = Instantiate(common[Random.Range(0,common.Length)]);
         }
         newCar.transform.position=floorPosition+Vector3.up*heightOffset;
         Vector3 secondPoint = iTween.PointOnPath(controlPath,percent+lookAheadAmount);
         Vector3 dirToTarget = secondPoint - coordinateOnPath;
         Quaternion wantedRot = Quaternion.LookRotation(dirToTarget);
         newCar.transform.rotation=wantedRot;
         PathAgent1 pa = newCar.GetComponent<PathAgent1>();
         pa.controlPath = controlPath;

         float pathLength = iTween.PathLength(controlPath);
         pa.pathLength=pathLength;
         pa.pathPosition=pathLength*percent;
         pa.pathPercent=percent;
         // Set right after Instantiate, before the new agent's Start runs, so this speed becomes
         // its initSpeed.
         pa.speed=speed;
         newCar.gameObject.name="civiili_"+i;
         // Cars stay active here; they join the reusable pool once Loop deactivates them.
         pooledObjects.Add(newCar);

      }
   }
}
