/*
 * Drives a follow-camera rig. Update acquires the target, measures its speed and times the tilt.
 * FixedUpdate smooth-damps the rig toward a point ahead of the player's velocity, pulls the child
 * camera to maxCameraDistance, aims it and tilts cameraTiltRoot. A repeating raycast switches to
 * an overhead tilt after two blocked checks in a row and reports visibility to GameManager.
 * Crossing 40 on the speed scale freezes the distance for minStillTime.
 */
using UnityEngine;

public class Follower : MonoBehaviour {

	/// <summary>
	/// -1 sets every layer bit, so the visibility ray tests all layers by default.
	/// </summary>
	public LayerMask rayMask = -1;

	public Transform myCamera;
	public Transform cameraTiltRoot;
	public Transform rayOrigin;

	private InControl.InputDevice inputDevice;

	public Transform target;
	private Vector3 targetPrevPos;
	private Vector3 targetVelocity;
	public float targetMagnitude;
	private Rigidbody targetRB;
	
	bool autoZoom = true;
	float zOffset = 1.0f;
	public float zOffsetMultiplier = 0.8f;
	public float smoothFollowSpeed = 0.55f;
	public float smoothRotSpeed = 0.10f;
	
	Vector3 velocity = Vector3.zero;
	bool fixedtime = true;

	float targetPrevMagnitude;
	Vector3 wantedPos;
	float minStillTime = 1.0f;
	float targetStillTime;
	float waitTime;
	public bool holdStill;

	public float minCameraDistance = 38.0f;
	public float maxCameraDistance = 90.0f;
	public float cameraDistSpeed = 20.0f;
	public float cameraCloseupSpeed = 10.0f;

	float waitTimeAbove = 0.4f;
	Quaternion qTo;

	Quaternion currentAngle = Quaternion.AngleAxis(0, Vector3.forward);
	Quaternion defaultAngle = Quaternion.AngleAxis(30, Vector3.forward);
	/// <summary>
	/// Both tilts turn about the forward axis. The default comes from GameManager, and the overhead
	/// tilt is -34 degrees.
	/// </summary>
	Quaternion aboveAngle = Quaternion.AngleAxis(-34, Vector3.forward);

	[SerializeField]
	bool moveAbove;
	public float timeAbove;
	public float timeBelow;
	float lastYPos;

	int obscuredInARow = 0;
	float lerpedCloseUp = 0.01f;
	/// <summary>
	/// Starts at 0.05 and eases toward 1 in RotateCam. It scales both the aim and distance lerps,
	/// so the camera settles slowly at first.
	/// </summary>
	float alkuHidastus = 0.05f;
	

	void Awake(){

		if(GameManager.Instance != null){
			defaultAngle = Quaternion.AngleAxis( GameManager.Instance.getCameraAngle(), Vector3.forward );
			maxCameraDistance = GameManager.Instance.getCameraDist();
		}

		// Keeps the zoom range non-empty. For example, a stored distance of 30 against a minimum
		// of 38 becomes 48.
		if(maxCameraDistance <= minCameraDistance){
			maxCameraDistance = minCameraDistance + 10;
		}
	}

	// Use this for initialization
	void Start () {

		if(cameraTiltRoot == null || !cameraTiltRoot){
			cameraTiltRoot = transform;
		}

		if(rayOrigin == null || !rayOrigin){
			rayOrigin = myCamera;
		}

		currentAngle = defaultAngle;

		// Zero hold time at first means an early speed crossing causes no pause.
		// CheckTargetVisibility restores 1 second after 1.5 seconds.
		minStillTime = 0f; // alkumelua

		// Seeds the aim target with the current rotation so the first Slerp has a valid goal.
		qTo = cameraTiltRoot.rotation;

		if(GameManager.Instance != null && GameManager.Instance.getPlayerTransform() != null){
			target = GameManager.Instance.getPlayerTransform();
			MyDebug.Log("TARGET FOUND: " + target.gameObject.name );
		}

		// First check after 1 second, then every 0.3 seconds. It keeps running even when no target
		// was found.
		InvokeRepeating("CheckTargetVisibility",1f,0.3f);

		if(target == null){
			MyDebug.Log("TARGET MISSING FROM MAIN CAMERA...");
			return;
		}
		
		if(target != null && target.gameObject.GetComponent<Rigidbody>() == null){
			MyDebug.Log("TARGET RIGIDBODY MISSING");
			target.gameObject.AddComponent<Rigidbody>();
		}
		
		// preset view
		if(target != null){

			MyDebug.Log("PRE-SET CAMERA"); 
			
			// Snaps the rig onto the target and sets the tilt directly, so the first frame shows
			// no sweep.
			wantedPos = target.position;
			transform.position = wantedPos;
			
			cameraTiltRoot.rotation = defaultAngle;
			
			Vector3 desiredCamRot = target.position - myCamera.position;
			
			// Quaternion.LookRotation with a zero vector is invalid, so the aim is skipped when
			// the camera sits on the target.
			if(desiredCamRot != Vector3.zero){
				myCamera.rotation = Quaternion.LookRotation(desiredCamRot);
				MyDebug.Log("<color=#FFFF00>camera preset: look at " + target.gameObject.name + " at " + target.position + "</color>");
			} else {
				MyDebug.Log("<color=#FFFF00>init rot was zero. cancel camera tilt.</color>");
			}
		}
	}

	void SetTarget(){
	}

	/// <summary>
	/// Called every frame until a target appears. Initialize runs only on the frame the target is
	/// first acquired.
	/// </summary>
	void FindTarget(){

		if(target != null){
			return;
		}

		if(GameManager.Instance.getPlayerTransform() != null){
			target = GameManager.Instance.getPlayerTransform();
			MyDebug.Log("TARGET FOUND: " + target.gameObject.name );
		} else {
			MyDebug.Log("--- target missing ----");
			return;
		}

		Initialize();
	}

	void GameOverZoom(){
		if(GameManager.Instance.isPlayerDrowned()){
			return;
		}
		
		moveAbove = false;
		// lerpedCloseUp creeps from 0.01 toward 0.1, so the close-up starts very slowly and speeds
		// up.
		lerpedCloseUp = Mathf.Lerp(lerpedCloseUp,0.1f, Time.fixedDeltaTime);
		
		// Keeps the camera on its current bearing from the target and only shortens the distance
		// to minCameraDistance.
		Vector3 vectory = (myCamera.position - target.position).normalized;
		Vector3 zoomRange = vectory * minCameraDistance;
		Vector3 wanted = target.position + zoomRange;
		
		myCamera.transform.position = Vector3.Lerp( myCamera.transform.position, wanted, Time.fixedDeltaTime * 10f * lerpedCloseUp);
	}

	void CheckTargetVisibility(){

		if(Time.time > 1.5f){
			minStillTime = 1.0f;
		}

		if(target == null || myCamera == null || Time.time < waitTimeAbove || GameManager.Instance.isGameOver()){
			return;
		}

		RaycastHit hit;

		Vector3 desiredRay = target.position - rayOrigin.position;

		// Casts up to 600 units toward the target and also counts trigger colliders.
		if(Physics.Raycast(rayOrigin.position, desiredRay, out hit, 600, rayMask, 
		                   QueryTriggerInteraction.Collide)){
			
			// A hit on layer 19 or 16 counts as a clear view. Any other hit counts as an
			// obstruction.
			if(hit.collider.gameObject.layer == 19 || hit.collider.gameObject.layer == 16){
				obscuredInARow = 0;
				moveAbove = false;
			} else {
				MyDebug.Log("Player visibility blocked by " + hit.collider.gameObject.name + " in hierarchy " + hit.collider.transform.root.gameObject.name);
				obscuredInARow += 1;

				// Needs two blocked checks in a row, about 0.6 seconds, before going overhead. A
				// single clear hit resets the count. A ray that hits nothing leaves the state
				// unchanged.
				if(obscuredInARow > 1){
					moveAbove = true;
				}
			}

			if(GameManager.Instance != null){
				GameManager.Instance.PlayerVisibility( !moveAbove );
			}
		}
	}

	void ReverseCheckTargetVisibility(){
		
		if(Time.time > 1.5f){
			minStillTime = 1.0f;
		}
		
		if(target == null || myCamera == null || Time.time < waitTimeAbove || GameManager.Instance.isGameOver()){
			return;
		}
		
		RaycastHit hit;
		
		Vector3 desiredRay = rayOrigin.position - target.position;
		
		// Casts from the target back toward rayOrigin. The view counts as clear only when the
		// first hit is named rayOrigin.
		if(Physics.Raycast(target.position, desiredRay, out hit, 600, rayMask)){
			
			if(hit.collider.gameObject.name == "rayOrigin"){
				obscuredInARow = 0;
				moveAbove = false;
			} else {
				MyDebug.Log("Player visibility blocked by " + hit.collider.gameObject.name + " in hierarchy " + hit.collider.transform.root.gameObject.name);
				obscuredInARow += 1;
				
				if(obscuredInARow > 1){
					moveAbove = true;
				}
			}
			
			
			if(GameManager.Instance != null){
				GameManager.Instance.PlayerVisibility( !moveAbove );
			}
		}
	}

	void Initialize(){
		// Places the rig zOffset units ahead of the target along the player's velocity direction.
		wantedPos = target.position + (GameManager.Instance.getPlayerVelocity().normalized * zOffset);
		transform.position = wantedPos;
		fixedtime = true;
	}
	
	void UseLateUpdate(){
		
		fixedtime = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(!GameManager.Instance.isGameOver()){
			FindTarget();
		}

		// Re-read every frame so that camera angle and distance settings apply live.
		defaultAngle = Quaternion.AngleAxis( GameManager.Instance.getCameraAngle(), Vector3.forward );
		maxCameraDistance = GameManager.Instance.getCameraDist();

		if(target == null){
			return;
		}

		targetVelocity = target.position - targetPrevPos;
		// Per-frame displacement becomes a per-second speed scaled by 3.6. For example, 0.5 units
		// in 0.02 seconds gives 25 per second, which is 90.
		targetMagnitude = targetVelocity.magnitude * 3.6f / Time.deltaTime;
		
		targetPrevPos = target.position;
		
		// A hold ends once the waitTime set in TargetMagnitude passes.
		if(Time.time > waitTime){
			holdStill = false;
		} 
		
		TargetMagnitude();

		// Each timer counts how long the tilt has stayed within 1 degree of its angle, and resets
		// otherwise.
		float abovediff = Quaternion.Angle(cameraTiltRoot.rotation, aboveAngle);
		float belowdiff = Quaternion.Angle(cameraTiltRoot.rotation, defaultAngle);
		
		if(abovediff < 1.0f){
			timeAbove += Time.deltaTime;
		} else {
			timeAbove = 0.0f;
		}
		
		if(belowdiff < 1.0f){
			timeBelow += Time.deltaTime;
		} else {
			timeBelow = 0.0f;
		}
	}

	private void FixedUpdate(){
		// UseLateUpdate clears fixedtime, which stops all rig movement here.
		if(!fixedtime || target == null){
			return;
		}

		if(!GameManager.Instance.isGameOver()){

			lastYPos = wantedPos.y;
			// Look-ahead is speed times zOffsetMultiplier, clamped to 0 to 10. Speed 5 gives 4,
			// and speed 20 gives 16, clamped to 10.
			zOffset = Mathf.Clamp( GameManager.Instance.getPlayerVelocity().magnitude * zOffsetMultiplier, 0.0f, 10.0f);
			wantedPos = target.position + (GameManager.Instance.getPlayerVelocity().normalized * zOffset);
		} else {
			// After game over, wantedPos freezes while the look-ahead and distance speed decay
			// toward zero.
			zOffset = Mathf.Lerp(zOffset, 0f, Time.deltaTime);
			cameraDistSpeed = Mathf.Lerp(cameraDistSpeed, 0f, Time.deltaTime);
			cameraCloseupSpeed = Mathf.Lerp(cameraDistSpeed, 0f, Time.deltaTime);
		}

		if(GameManager.Instance.isPlayerDrowned()){
			// When the player has drowned, the rig aims 10 units above the last wanted position.
			transform.position = Vector3.SmoothDamp(transform.position, wantedPos + Vector3.up * 10.0f, ref velocity, smoothFollowSpeed);
		} else {
			transform.position = Vector3.SmoothDamp(transform.position, wantedPos, ref velocity, smoothFollowSpeed);
		}

		if(!holdStill){
			AutoDistanceCam();
		}
		RotateCam();

		if(moveAbove){
			currentAngle = aboveAngle;
		} else {
			currentAngle = defaultAngle;
		}
		

		// Degrees per second toward the target tilt. Swinging from a 30 degree default to -34 is
		// 64 degrees, about 4.9 seconds at 13, while the way back runs at 19.
		float camSmoothAmount = 13.0f;
		
		if(currentAngle == defaultAngle){
			camSmoothAmount = 19.0f;
		}

		cameraTiltRoot.rotation = Quaternion.RotateTowards(cameraTiltRoot.rotation, currentAngle, camSmoothAmount * Time.deltaTime);
	}
	
	void TargetMagnitude () {
		
		if(holdStill){
			return;
		}

		// if player moving to or from moving state (+40kph), hold the camera still for a moment
		if((targetMagnitude > 40.000f && targetPrevMagnitude <= 40.0000f && !holdStill) || ((targetMagnitude <= 40.0000f && targetPrevMagnitude > 40.0000f) && !holdStill)){
			holdStill = true;
		}
		
		// waitTime is refreshed on every call while not holding. A hold therefore lasts
		// minStillTime from the crossing frame.
		targetPrevMagnitude = targetMagnitude;
		waitTime = Time.time + minStillTime;

	}

	void AutoDistanceCam(){

		// Keeps the camera on its current bearing and pulls it toward maxCameraDistance. The rate
		// is cameraDistSpeed × 0.1 × alkuHidastus, which is 2 per second once eased.
		Vector3 vectory = (myCamera.position - target.position).normalized;
		
		Vector3 zoomRange = vectory * maxCameraDistance;
		Vector3 wanted = target.position + zoomRange;
		myCamera.transform.position = Vector3.Lerp( myCamera.transform.position, wanted, Time.deltaTime * cameraDistSpeed * 0.1f * alkuHidastus);
	}

	void ResetCam()
	{	
	}

	void RotateCam(){
		
		if(alkuHidastus < 1f){
			// Eases the start-up damping toward 1 at half of deltaTime per step.
			alkuHidastus = Mathf.Lerp(alkuHidastus, 1f, Time.deltaTime * 0.5f);
		}

		// Aims at the look-ahead point rather than the target itself.
		Vector3 desiredCamRot = wantedPos - myCamera.position;
		
		if(desiredCamRot != Vector3.zero){
			qTo = Quaternion.LookRotation(desiredCamRot);
		}

		myCamera.rotation = Quaternion.Slerp(myCamera.rotation, qTo, Time.deltaTime * smoothRotSpeed * alkuHidastus);
	}
}
