/*
 * Drives a car along a path given as iTween control points. A repeating SamplePos timer scans
 * ahead with LookAhead, advances pathPosition when the way is clear, and raycasts down from the
 * matching path point to set floorPosition. Update then turns toward floorPosition, caps carCtrl's
 * top speed by the distance to it, and sets throttle and handbrake. An obstacle hit sets
 * obstacleAhead, which both freezes the path position and brakes the car. Loop runs visibility and
 * standstill timers and deactivates the object, and Reset readies it again when a spawner reuses
 * it.
 */
using UnityEngine;

public class PathAgent1:MonoBehaviour {
   public CarControl carCtrl;
   Vector3 dirToTarget = Vector3.forward;
   public Color rayColor = Color.green;
   public float speed = 0.2f;
   float turnSpeed = 6.0f;
   float rayLength = 1200.0f;
   public float acceleration = 4.0f;
   public float deceleration = 6.0f;
   public bool steerAmplifier=false;

   public string obstacleFrontName = string.Empty;
   public string obstacleLeftName = string.Empty;
   public string obstacleRightName = string.Empty;

   public float seekFrequency = 0.6f;
   public bool changeSpeed = true;
   public Hitpoints hp;
   public Transform[] controlPath;
   public float pathPosition;
   float initSpeed;
   Vector3 floorPosition;
   Vector3 coordinateOnPath;
   public LayerMask groundLayer;
   public float pathPercent;
   public float pathLength;
   public GameObject carMesh;
   public Rigidbody rb;
   private bool crashed = false;
   public bool obstacleAhead = false;
   private bool loopDone = false;
   public bool nowVisible=false;
   [SerializeField]
   bool obstacleRight;
   [SerializeField]
   bool obstacleLeft;
   [SerializeField]
   bool slowDown;
   [SerializeField]
   bool firstTimeSeen=false;

   public float stoppedTime = 0f;
   public float lifetimeAfterSpawn = 0f;
   public float unseenTime = 0f;
   private bool sampleDone = false;
   /// <summary>
   /// Throttle passed to carCtrl.accel each frame; yVelocity is the running rate SmoothDamp keeps
   /// between calls while easing it down.
   /// </summary>
   private float kaasutus=0f;
   private float yVelocity = 0.0f;
   private Quaternion wantedRot;

   void Start() {

      initSpeed = speed;

      if (!rb) {
         rb = GetComponent<Rigidbody>();
      }

      if (!hp) {
         hp = GetComponent<Hitpoints>();
      }

      // The first sample comes seekFrequency seconds after Start, so until then sampleDone stays
      // false and Update leaves the car idle.
      InvokeRepeating("SamplePos",seekFrequency,seekFrequency);

   }

   void Update() {
      turnSpeed = carCtrl.getCurrentTurnSpeed();

      if (hp != null) {
         if (hp.hp <= 0) {
            return;
         }
      }
      if (carCtrl.underAttack || loopDone || !carCtrl.grounded) {
         return;
      }
      if (!sampleDone) {
         return;
      }

      // Navigation must run first, because it sets dirToTarget, which SmoothRotateAgent turns
      // toward in the same frame.
      Navigation();
      SmoothRotateAgent();

      Driving();
      Loop();
   }

   void LookAhead() {
      // generate rays to scan 25 meters ahead

      RaycastHit hit;
      // Ray lengths follow from these: the centre ray reaches 25 units, the slight side rays 25 ×
      // 0.4 = 10, and the wide side rays 10 / 3 ≈ 3.3, so wide-angle hits count only when close.
      float separator = 0.1f;
      float otherDivisor = 0.4f;
      float extraDivisor = 3.0f;
      float lookAheadAmount = 25.0f;
      float lookRayLength = lookAheadAmount;

      if (!carCtrl.grounded) {
         return;
      }

      Vector3 pos = transform.position + Vector3.up*0.75f; // much better when using higher pos here!
      // Each look starts clear, so a ray that meets only an ignored collider does not keep the
      // car braking for an obstacle seen earlier.
      slowDown = false;
      // Center ray
      if (Physics.Raycast(pos, transform.forward, out hit, lookRayLength)) {
         // A hit counts only if its object is not on layer 15 and does not share this car's root,
         // so the car's own colliders are ignored.
         if (hit.collider.gameObject.layer != 15 && hit.collider.transform.root.gameObject != transform.root.gameObject) {
            obstacleFrontName = hit.collider.gameObject.name;
            slowDown = true;
         }
         // angled left ray
      } else if (Physics.Raycast(pos, transform.forward - transform.right*separator, out hit, lookRayLength*otherDivisor) || Physics.Raycast(pos, transform.forward - transform.right*separator*extraDivisor, out hit, lookRayLength*otherDivisor/3.0f)) {
         if (hit.collider.gameObject.layer != 15 && hit.collider.transform.root.gameObject != transform.root.gameObject) {
            obstacleLeft = true;
            obstacleLeftName = hit.collider.gameObject.name;
            slowDown = true;
         }
         // angled right ray
      } else if (Physics.Raycast(pos, transform.forward + transform.right*separator, out hit, lookRayLength*otherDivisor) || Physics.Raycast(pos, transform.forward + transform.right*separator*extraDivisor, out hit, lookRayLength*otherDivisor/3.0f)) {
         if (hit.collider.gameObject.layer != 15 && hit.collider.transform.root.gameObject != transform.root.gameObject) {
            obstacleRight = true;
            obstacleRightName = hit.collider.gameObject.name;
            slowDown = true;
         }
      } else {
         // obstacleLeft and obstacleRight are cleared only here, when no ray hits anything at all.
         slowDown = false;
         obstacleRight = false;
         obstacleLeft = false;
      }

      if (slowDown) {
         SlowDown();
      } else {
         CarryOn();
      }

   }

   void SlowDown() {
      steerAmplifier = true;
      obstacleAhead=true;
      if (speed>0.05f) {
         // Time.deltaTime is the length of the frame the invoke runs in. At 60 fps with
         // deceleration 6 the factor is 0.1, so a speed of 0.2 drops to 0.18; at 0.05 or below it
         // snaps to 0.
         speed=Mathf.Lerp(speed,0.0f,Time.deltaTime*deceleration);
      }
      else {
         speed=0.0f;
      }
   }

   void CarryOn() {
      obstacleAhead=false;
      if (speed<initSpeed-0.05f) {
         speed=Mathf.Lerp(speed,initSpeed,Time.deltaTime*acceleration);
      }
      else {
         speed=initSpeed;
      }
   }

   void Navigation() {

      if (carCtrl.grounded) {
         dirToTarget = floorPosition - transform.position;
         if (dirToTarget.magnitude<1.0f) {
            dirToTarget = transform.forward;
         }

         if (changeSpeed) {
            // Top speed follows the gap to the sampled point: a target 12 units away sets 12, so
            // the car slows as it closes in on floorPosition.
            carCtrl.topSpeedKMH = dirToTarget.magnitude;
         }
      }
      else {
         dirToTarget = transform.forward;
      }
   }

   void Driving() {
      if (!obstacleAhead && carCtrl.grounded) {
         kaasutus = 1.0f;
         carCtrl.setHandbrake(false);
      }
      else {
         kaasutus = Mathf.SmoothDamp(kaasutus,0.0f,ref yVelocity,0.3f);
         carCtrl.setHandbrake(true);
      }
      carCtrl.accel = kaasutus;
   }


   void SamplePos() {
      if (carCtrl.underAttack) {
         return;
      }
      LookAhead();
      // With an obstacle ahead, or once the game is over, the path position does not advance,
      // floorPosition stays where it was, and sampleDone is not set.
      if (obstacleAhead||GameManager.Instance.isGameOver()) {
         return;
      }
      // Each sample moves pathPosition by seekFrequency × speed, e.g. 0.6 × 0.2 = 0.12; once past
      // pathLength it wraps to 0.
      pathPosition+=seekFrequency*speed;
      if (pathPosition > pathLength) {
         pathPosition=0.0f;
      }
      pathPercent=pathPosition/pathLength;
      FindGroundLevel(pathPercent);
      sampleDone=true;

   }

   void FindGroundLevel(float percentage) {

      // From 95% of the path on, hp.RemoveEnemy is called instead and floorPosition is left
      // unchanged.
      if (percentage>=0.95f) {
         hp.RemoveEnemy();
         return;
      }
      coordinateOnPath = iTween.PointOnPath(controlPath,percentage);
      RaycastHit hit;
      if (Physics.Raycast(coordinateOnPath,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
         Debug.DrawRay(coordinateOnPath,-Vector3.up*hit.distance,rayColor);
         floorPosition = hit.point;
      }
   }

   void Teleport(float percentage) {
      Vector3 pathPoint = iTween.PointOnPath(controlPath,percentage);
      RaycastHit hit;
      if (Physics.Raycast(pathPoint,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
         Debug.DrawRay(coordinateOnPath,-Vector3.up*hit.distance,rayColor);
         transform.position = hit.point;
         floorPosition = hit.point;
         floorPosition = pointOnGround(percentage+0.01f);

         MyLookAt(pointOnPath(percentage+0.01f) - pointOnPath(percentage));

      }
   }

   Vector3 pointOnPath(float polunProsentti) {
      return iTween.PointOnPath(controlPath,polunProsentti);
   }

   Vector3 pointOnGround(float polunProsentti) {
      Vector3 groundPos = transform.position;
      Vector3 pathPos = iTween.PointOnPath(controlPath,polunProsentti);
      RaycastHit hit;
      if (Physics.Raycast(pathPos,-Vector3.up,out hit,rayLength,(int)groundLayer)) {
         groundPos = hit.point;
      }
      else {
         Debug.Log("No groundPos found");
      }
      return groundPos;
   }

   void MyLookAt(Vector3 suunta) { // use with great caution
      transform.rotation = Quaternion.LookRotation(suunta,transform.up);
      dirToTarget = suunta;
   }

   void SmoothRotateAgent() {
      wantedRot = Quaternion.LookRotation(dirToTarget,transform.up);
      // Slerp covers the fraction turnSpeed × deltaTime of the remaining turn each frame, e.g. 6 /
      // 60 = 0.1 at 60 fps, so the turn eases in rather than running at a fixed rate.
      transform.rotation = Quaternion.Slerp(transform.rotation,wantedRot,turnSpeed*Time.deltaTime);
   }

   Transform FindClosestNode(Transform[] enemies) { // laske lähin reitin node
      Transform bestTarget = null;
      float closestDistanceSqr = Mathf.Infinity;
      Vector3 currentPosition = transform.position;
      foreach (Transform potentialTarget in enemies) {
         Vector3 directionToTarget = potentialTarget.position - currentPosition;
         float dSqrToTarget = directionToTarget.sqrMagnitude;
         if (dSqrToTarget<closestDistanceSqr) {
            closestDistanceSqr=dSqrToTarget;
            bestTarget=potentialTarget;
         }
      }
      Debug.Log(bestTarget.gameObject.name);
      return bestTarget;
   }

   /// <summary>
   /// Readies a pooled car for reuse; PathController1.PlaceAgain sends it as a message after
   /// setting the path fields and activating the object.
   /// </summary>
   void Reset() {
      firstTimeSeen=false;
      unseenTime=0.0f;
      lifetimeAfterSpawn=0.0f;
      stoppedTime=0.0f;
      hp.Reset();
      carCtrl.Reset();
      crashed=false;
      dirToTarget=transform.forward;
      CarryOn();
      speed=initSpeed;
      // SamplePos advances the path position and may see an obstacle right at the spawn point.
      // FindGroundLevel then finds the ground at the path position the spawner gave, where the
      // car is placed.
      SamplePos(); // etsi kohta
      FindGroundLevel(pathPercent); // etsi tienpinta
      transform.position=floorPosition;

      if (carMesh) {
         carMesh.SetActive(true);
      }

      loopDone = false;
   }


   void Loop() {
      lifetimeAfterSpawn+=Time.deltaTime;
      // The unseen timer runs only after the car has been on screen once, so a car spawned out of
      // view is not removed for that reason alone.
      if (firstTimeSeen && !nowVisible) {
         unseenTime+=Time.deltaTime;
      }

      if (carCtrl.velMag<1.0f) {
         stoppedTime+=Time.deltaTime;
      }
      else {
         stoppedTime=0.0f;
      }

      // Deactivating returns the car to the spawner's pool, where GetPooledObject can pick it
      // because it is no longer active.
      if (pathPercent>0.997f || unseenTime > 4.0f || (stoppedTime>4.0f&&!nowVisible)) {
         firstTimeSeen=false;
         lifetimeAfterSpawn=0.0f;
         gameObject.SetActive(false);
      }
   }

   public void Unground() {
      speed=0f;
      carCtrl.Unground();
      rb.isKinematic=false;
      rb.useGravity=true;
   }

   void OnBecameVisible() {

      firstTimeSeen=true;
      unseenTime=0.0f;
      stoppedTime=0.0f;
      nowVisible=true;

      if (!crashed && carMesh) {
         carMesh.SetActive(true);
      }
   }

   void OnBecameInvisible() {
      nowVisible=false;
   }
}
