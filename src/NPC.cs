/*
 * Drives an AI car by writing throttle, brake, steering and handbrake values into a CarControl
 * every frame, with behaviour branched on NPCType. Update picks a target, re-paths a child
 * NavMeshAgent toward a point offset around that target, tracks stuck time and toggles the gun.
 * LateUpdate then measures distance, runs the reverse-when-stuck logic, turns the agent's desired
 * velocity into a heading, raycasts for obstacles and calls Driving and Braking in that order.
 * Cops and helpers lock onto the player, civilians seek the nearest waypoint with their path ID,
 * and raiders stay asleep until Alert runs. Fields such as close, left, right, reverseTime,
 * lookDot and steerAmplifier carry results between these steps and across frames, and the
 * navigator only exists once Start has called CreateNavigator.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The frame loop reads carCtrl and currentVisibility without null checks, so both must be
/// assigned. gunCtrl and myHitpoints are checked before each use and may be left empty.
/// </summary>
public class NPC : MonoBehaviour
{
    /// <summary>
    /// Selects every per-type branch below. Civilian has no case in Navigation, Shooting or
    /// ChaserSteering's rotation block, so a civilian's agent path is set only through
    /// ChangeTarget.
    /// </summary>
    public enum NPCType{Cop,Raider,Civilian,Helper};
    /// <summary>
    /// Grows in Update even while asleep; the stopped timer and new reverse attempts wait until it
    /// passes 8 seconds.
    /// </summary>
    private float myLifeTime;
    public CarControl carCtrl;
    public GunControl gunCtrl;
    public Hitpoints myHitpoints;
    public Transform target;
    /// <summary>
    /// Copied into the agent radius once, in CreateNavigator; later changes do not reach the agent.
    /// </summary>
    public float navigatorRad = 2.5f;
    /// <summary>
    /// Navigation snaps the agent back onto the car every frame and Steering normalizes
    /// desiredVelocity, so this speed does not set how fast the car drives.
    /// </summary>
    private float navigatorSpeed = 1f;
    Vector3 randomPos;
    float randomPosi;
    private NavMeshAgent navigator;
    private GameObject navigatorObject;

    /// <summary>
    /// When false, LateUpdate clears left and right every frame, so no obstacle steering or
    /// reversing on blocked rays happens.
    /// </summary>
    public bool tryAvoidObstacles = true;

    /// <summary>
    /// Hysteresis flag: switched on when lookDot drops below targetAngleMin, off when it rises
    /// above targetAngleMax, unchanged in between.
    /// </summary>
    bool steerAmplifier = false;
    /// <summary>
    /// When set, Steering aims straight at the target's position and ignores the navigation path.
    /// </summary>
    public bool blind = false;
    /// <summary>
    /// Update forces this back to false once the wave number passes 10.
    /// </summary>
    public bool nonShooter = false;
    /// <summary>
    /// True within followDistance of the target for cops, raiders and helpers; AvoidObstacles keeps
    /// it false for civilians.
    /// </summary>
    private bool close;
    private bool onShootingRange;
    /// <summary>
    /// Chosen per spawn for cops in OnEnable; when set, Driving and Braking scale down throttle and
    /// brake near the target before wave noSlowingDownAfterWave.
    /// </summary>
    public bool slowDownClose;
    /// <summary>
    /// Unit horizontal heading from Steering; falls back to the car's forward when there is no
    /// desired velocity.
    /// </summary>
    private Vector3 dirToTarget = Vector3.forward;
    /// <summary>
    /// Counts down toward 0 in LateUpdate; while positive, Braking uses a fifth of it as the brake
    /// value.
    /// </summary>
    private float brakeTime = 0f;
    private float stoppedTime = 0f;
    [SerializeField]
    private float reverseTime;
    /// <summary>
    /// Compared squared: the default 2 means a squared distance of 4 or less counts as close.
    /// </summary>
    public float followDistance = 2f;
    private float lookDot;
    private float steerDot;
    /// <summary>
    /// From this wave on, cops stop being chosen to slow down and no throttle or brake scaling near
    /// the target applies.
    /// </summary>
    public int noSlowingDownAfterWave = 5;
    public float amplifiedRotSpeed = 10f;
    /// <summary>
    /// Captured in Awake so ChaserSteering can ease amplifiedRotSpeed back to it after dropping it
    /// to 0.9.
    /// </summary>
    private float initAmplifiedRotSpeed = 10f;
    public float shootDistance = 10f;
    /// <summary>
    /// Cops only fire once the current wave is above this value.
    /// </summary>
    int shootAfterWave = 10;
    /// <summary>
    /// Distance ahead of or behind the target that forwardFactor adds to a cop or raider's
    /// destination.
    /// </summary>
    private int factorLength = 6;
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so these are 0, 1 or 2, and 0 adds no
    /// offset. Only cops get new values in OnEnable; other types keep 0.
    /// </summary>
    private int sideFactor;
    private int forwardFactor;
    /// <summary>
    /// Top speed from the inspector, restored whenever AmplifySteering is not lowering it.
    /// </summary>
    float initTopSpeedKMH = 0;
    [Tooltip("Time limit in seconds which the vehicle is stuck before attempting to reverse")]
    public float stopTimeReverse = 2f;
    [Tooltip("Duration in seconds the vehicle will reverse after getting stuck")]
    public float reverseAttemptTime = 1f;
    [Tooltip("How many times the vehicle will attempt reversing before resetting, -1 = no reset")]
    public int resetReverseCount = 1;
    /// <summary>
    /// Helpers are exempt from the stuck-too-long kill in AmIStuck.
    /// </summary>
    bool helper = false;
    /// <summary>
    /// Incremented each time a reverse starts; OnDisable and ReverseReset set it back to 0.
    /// </summary>
    private int reverseAttempts = 0;

    /* Steering vars */
    public bool sleeping;
    /// <summary>
    /// Used to remove far-away cops only while unseen, and to choose between respawning in place
    /// and deactivating in ReverseReset.
    /// </summary>
    public CurrentVisibility currentVisibility;

    /// <summary>
    /// Time of the last raycast pass, used to space AvoidObstacles passes by avoidanceRate.
    /// </summary>
    private float lastAvoidance;
    /// <summary>
    /// Lower lookDot bound for switching steerAmplifier on; Start shifts it by up to 0.05 either
    /// way per car. ChaserSteering also uses it when reversing.
    /// </summary>
    [Tooltip("Alta nollan, niin target on takana. 0.5 = 45 astetta")]
    private float targetAngleMin = 0.6f;
    /// <summary>
    /// Upper lookDot bound for switching steerAmplifier off, jittered per car in Start the same
    /// way.
    /// </summary>
    [Tooltip("Ykkonen niin target on suoraan edessa")]
    private float targetAngleMax = 0.9f;
    /// <summary>
    /// Slerp rate for AmplifySteering's direct rotation, varied by up to 0.2 per car in Start.
    /// </summary>
    float turnSpeed = 1.85f;
    /// <summary>
    /// Minimum seconds between raycast passes in AvoidObstacles.
    /// </summary>
    float avoidanceRate = 0.33f;
    float navStoppingDistance = 0.1f;
    public NPCType npcType;
    public bool navAutoBraking = false;
    Vector3 targetVelocity;
    /// <summary>
    /// Taken from the target when it is assigned from the player; FindTarget skips its work only
    /// while both target and targetRB are set.
    /// </summary>
    Rigidbody targetRB;
    [SerializeField]
    private float remainingDistance = 999f;
    /// <summary>
    /// Layers the two obstacle rays can hit; TargetInSight does not use it.
    /// </summary>
    public LayerMask rayMask;

    /* AvoidObstacles variables */
    [SerializeField]
    private string leftObstacleGO = string.Empty;
    [SerializeField]
    private string rightObstacleGO = string.Empty;
    /// <summary>
    /// Reach of each obstacle ray in world units.
    /// </summary>
    public float rayLength = 14f;
    /// <summary>
    /// Side component of the ray direction: forward plus 0.25 of right angles each ray about 14
    /// degrees off the car's heading.
    /// </summary>
    private float rayAngle = 0.25f;

    [SerializeField]
    private float beenStuckTime = 0f;

    /// <summary>
    /// Keeps its previous value when the car is neither blind nor on the NavMesh, so Steering keeps
    /// the last heading.
    /// </summary>
    private Vector3 desiredVelocity2D = Vector3.zero;

    GameObject debugItem;

    /// <summary>
    /// Set 3 seconds ahead in OnEnable; until then Driving gives full throttle and obstacle checks
    /// are off.
    /// </summary>
    float startingTime = 0f;

    /* Throttling */
    [SerializeField]
    private float kaasutus = 1.0f;
    /// <summary>
    /// Floor that enemy throttle eases toward when turning hard or reversing.
    /// </summary>
    private float enemyMinimumThrottle = 0.3f;
    private float civilianMinimumThrottle = 0.4f;
    private float lastThrottle;
    /// <summary>
    /// Seconds between RandomThrottle toggles; a pause lasts twice this long.
    /// </summary>
    private float throttleRate = 0.94159f;
    /// <summary>
    /// True during a full-throttle turbo burst from RandomThrottle; Braking applies no brake then.
    /// </summary>
    private bool usingRandomThrottle;
    /// <summary>
    /// True during a RandomThrottle pause: handbrake on, zero throttle, and ChaserSteering leaves
    /// the steer unchanged.
    /// </summary>
    private bool pausedThrottle;

    /* Debug */
    [Space(10f)]
    [Header("Debug")]
    [SerializeField]
    private bool left;
    /// <summary>
    /// left and right mark hits from the left and right obstacle rays; both set at once counts as
    /// blocked and can start a reverse.
    /// </summary>
    [SerializeField]
    private bool right;
    /// <summary>
    /// Waypoint group this car follows; SeekTarget only accepts waypoints whose ID equals it.
    /// </summary>
    int pathID = 0;

    // Use this for initialization
    public void OnEnable()
    {
        // Without a GameManager the component removes itself, and the return skips the setup below
        // that reads GameManager.
        if (GameManager.Instance == null)
        {
            Destroy(this);
            return;
        }
        // Reset on every enable so a reused car does not show a stale value.
        remainingDistance = 999f;
        switch (npcType)
        {
            case NPCType.Cop:
                // Runs after Awake, so for cops this choice replaces the test-level setting;
                // before the cutoff wave about 80% of cops slow down near the target.
                if ((GameManager.Instance.getCurrentWave() < noSlowingDownAfterWave) && Random.value < 0.8f)
                {
                    slowDownClose = true;
                }
                else
                {
                    slowDownClose = false;
                }
                    
                // Picks one of three side positions and three forward positions around the target
                // for this spawn.
                sideFactor = UnityEngine.Random.Range(0, 3);
                forwardFactor = UnityEngine.Random.Range(0, 3);
                break;
            case NPCType.Raider:
                break;
        }
        startingTime = Time.time + 3f;

        // On the first enable the navigator does not exist yet, because Start creates it; on later
        // enables the car is turned to face the agent's last heading.
        if (navigator != null && navigator.desiredVelocity != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(navigator.desiredVelocity);
        }

        if (!sleeping)
        {
            // Sleeping cars keep whatever throttle they already had.
            carCtrl.accel = 1f;
        }
        // Clears stuck state so a re-enabled car does not inherit old timers.
        beenStuckTime = 0f;
        reverseAttempts = 0;
    }

    // Use this for initialization
    public void Awake()
    {
        // Captured before ChaserSteering starts changing amplifiedRotSpeed.
        initAmplifiedRotSpeed = amplifiedRotSpeed;
        if (GameManager.Instance != null)
        {
            // Test levels turn off slowing near the target, though OnEnable picks again for cops.
            if (GameManager.Instance.isTestLevel(PlayerPrefs.GetString("CurrentLevel")))
            {
                slowDownClose = false;
            }
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the switch below still runs this
            // call.
            Destroy(this);
        }

        switch (npcType)
        {
            case NPCType.Cop:
                // Sleeping cops get an NPCAlert component unless one is already attached.
                if (sleeping && GetComponent<NPCAlert>() == null)
                {
                    gameObject.AddComponent<NPCAlert>();
                }
                break;
            case NPCType.Raider:
                // Raiders start asleep whatever the inspector says; Update wakes them through
                // Alert.
                sleeping = true;
                break;
            case NPCType.Helper:
                helper = true;
                break;
        }
    }

    void Start()
    {
        // In this mode the car is removed before any setup, including the navigator.
        if (GameManager.Instance.isOmegaMan())
        {
            MyDebug.Log("Remove NPC because of the freeride mode");
            // The object goes at the end of the frame; its LateUpdate must not run without a navigator.
            enabled = false;
            Destroy(gameObject);
            return;
        }

        // Read before AmplifySteering can lower carCtrl.topSpeedKMH.
        initTopSpeedKMH = carCtrl.topSpeedKMH;
        switch (npcType)
        {
            case NPCType.Cop:
                if (!target)
                {
                    if (GameManager.Instance.getPlayerTransform() != null)
                    {
                        target = GameManager.Instance.getPlayerTransform();
                        targetRB = target.GetComponent<Rigidbody>();
                    }
                    else
                    {
                        MyDebug.Log("--- no player found ----");
                    }
                }
                break;
            case NPCType.Civilian:
                // Civilians retry every second, starting after one second; SeekTarget returns at
                // once while a target is set.
                InvokeRepeating("SeekTarget", 1, 1f);
                break;
            case NPCType.Helper:
                if (target == null)
                {
                    if (GameManager.Instance.getPlayerTransform() != null)
                    {
                        target = GameManager.Instance.getPlayerTransform();
                        targetRB = target.GetComponent<Rigidbody>();
                    }
                    else
                    {
                        Debug.Log("--- no player found ----");
                    }
                }
                break;
        }

        randomPosi = UnityEngine.Random.Range(-0.5f, 0.5f);
        // Must run before the first Update, as Navigation and LateUpdate use the navigator
        // directly.
        CreateNavigator();

        /* Add randomizing for different steering behaviors*/
        targetAngleMin += UnityEngine.Random.Range(-0.05f, 0.05f);
        targetAngleMax += UnityEngine.Random.Range(-0.05f, 0.05f);
        turnSpeed += UnityEngine.Random.Range(-0.2f, 0.2f);
        // Random.value is between 0 and 1, so each car loses up to 20 from its steering angle; for
        // example 0.5 turns 35 into 25.
        carCtrl.maxSteeringAngle -= UnityEngine.Random.value * 20;

        if (GameManager.Instance.doDebug)
        {
            // A 1 by 1 by 11 cube stretched along its forward axis, placed by DebugVisual to show
            // dirToTarget.
            debugItem = GameObject.CreatePrimitive(PrimitiveType.Cube);
            debugItem.SetActive(false);
            // Collider off so the marker does not block rays or collide with cars.
            debugItem.GetComponent<BoxCollider>().enabled = false;
            debugItem.GetComponent<MeshRenderer>().material.color = Color.red;
            debugItem.name = "debugItem";
            debugItem.transform.position = Vector3.zero;
            debugItem.transform.localScale = Vector3.one + Vector3.forward * 10f;
            debugItem.SetActive(true);
        }
    }

    /// <summary>
    /// Picks the nearest WaypointCar-tagged object whose Waypoint ID matches pathID, comparing
    /// squared distances. If none match, target stays null and the next repeat tries again.
    /// </summary>
    void SeekTarget()
    {
        if (target != null)
        {
            return;
        }
        GameObject[] taggedGameObjects = GameObject.FindGameObjectsWithTag("WaypointCar");

        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in taggedGameObjects)
        {
            Waypoint curWaypoint = go.GetComponent<Waypoint>();
            if (curWaypoint != null && curWaypoint.getID() == pathID)
            {
                Vector3 diff = (go.transform.position - position);
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
            }
        }
        if (closest != null)
        {
            target = closest.transform;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // FindTarget runs before Navigation so the path is built toward the current target.
        FindTarget();
        Navigation();

        // Once past wave 10 every NPC can shoot; nothing sets nonShooter back to true.
        if (GameManager.Instance.getCurrentWave() > 10 )
        {
            nonShooter = false;
        }

        switch (npcType)
        {
            case NPCType.Raider:
                // Raiders wake up when the GameManager reports raiders as active.
                if (GameManager.Instance.getRaidersStatus() && sleeping)
                {
                    Alert();
                }
                break;
        }

        myLifeTime += Time.deltaTime;
        // Stuck tracking, shooting and the debug marker are skipped with no target, while asleep
        // or when crashed.
        if (target == null || sleeping || carCtrl.isCrashed())
            return;

        AmIStuck();
        Shooting();

        if (GameManager.Instance.doDebug)
            DebugVisual();
    }

    /// <summary>
    /// Fills in the player as target for cops and helpers. If target is set but has no Rigidbody,
    /// the checks below change nothing, so this re-enters each frame without effect.
    /// </summary>
    public void FindTarget()
    {
        if (target && targetRB)
        {
            return;
        }
        switch (npcType)
        {
            case NPCType.Cop:
                if (!target)
                {
                    if (GameManager.Instance.getPlayerTransform() != null)
                    {
                        target = GameManager.Instance.getPlayerTransform();
                        targetRB = target.GetComponent<Rigidbody>();
                    }
                    else
                    {
                        MyDebug.Log("--- no player found ----");
                    }
                }
                break;
            case NPCType.Helper:
                if (!target)
                {
                    if (GameManager.Instance.getPlayerTransform() != null)
                    {
                        target = GameManager.Instance.getPlayerTransform();
                        targetRB = target.GetComponent<Rigidbody>();
                    }
                    else
                    {
                        MyDebug.Log("--- no player found ----");
                    }
                }
                break;
        }
    }

    void Navigation()
    {
        // Path updates pause while airborne, in which case LateUpdate has also disabled the agent.
        if (!gameObject.activeInHierarchy || target == null || !carCtrl.grounded ||
            !navigator.enabled)
        {
            return;
        }

        // The agent has updateRotation off, so its rotation is copied from the car.
        navigator.transform.rotation = transform.rotation;

        Vector3 navTarget = target.position;

        switch (npcType)
        {
            case NPCType.Cop:
                // Example: sideFactor 1 and forwardFactor 2 aim 4 units to the target's right and
                // 6 ahead of it.
                if (sideFactor == 1)
                {
                    navTarget += target.right * 4f;
                }
                else if (sideFactor == 2)
                {
                    navTarget -= target.right * 4f;
                }
                if (forwardFactor == 1)
                {
                    navTarget -= target.forward * factorLength;
                }
                else if (forwardFactor == 2)
                {
                    navTarget += target.forward * factorLength;
                }
                if (navigator.isOnNavMesh && carCtrl.grounded)
                {
                    // Clearing and re-setting the destination every frame makes the agent re-path
                    // toward the moving target.
                    navigator.ResetPath();
                    navigator.SetDestination(navTarget);
                }

                break;
            case NPCType.Raider:
                if (sideFactor == 1)
                {
                    navTarget += target.right * 4f;
                }
                else if (sideFactor == 2)
                {
                    navTarget -= target.right * 4f;
                }
                if (forwardFactor == 1)
                {
                    navTarget -= target.forward * factorLength;
                }
                else if (forwardFactor == 2)
                {
                    navTarget += target.forward * factorLength;
                }
                if (navigator.isOnNavMesh && carCtrl.grounded)
                {
                    navigator.ResetPath();
                    navigator.SetDestination(navTarget);
                }
                break;

            case NPCType.Helper:
                // Helpers aim 10 units behind and 5 to the right of the target.
                navTarget = target.position - target.forward*10f + (target.right * 5f);
                if (navigator.isOnNavMesh && carCtrl.grounded)
                {
                    navigator.ResetPath();
                    navigator.SetDestination(navTarget);
                }
                break;
        }
        // The agent moves its own transform while it has a path; pulling it back keeps
        // desiredVelocity measured from the car.
        navigator.transform.localPosition = Vector3.zero;
        if (GameManager.Instance.doDebug)
        {
            if (navigator.isOnNavMesh)
            {
                remainingDistance = navigator.remainingDistance;
            }
        }
    }

    /// <summary>
    /// Counts time spent below 0.5 speed while not close, and resets the timer on any faster frame.
    /// Past 8 seconds the car is killed, unless it is a helper, already crashed, or the game is
    /// over.
    /// </summary>
    void AmIStuck()
    {
        if (carCtrl.velMag < 0.5f && !close)
        {
            beenStuckTime += Time.deltaTime;
        }
        else
        {
            beenStuckTime = 0f;
        }
        if (!helper && !GameManager.Instance.isGameOver() && beenStuckTime > 8f && !carCtrl.isCrashed())
        {
            MyDebug.Log("Death because stuck too long.");
            if (myHitpoints != null)
            {
                myHitpoints.Kill();
            }
        }
    }

    /// <summary>
    /// Sets the gun's firing permission every frame from onShootingRange; cops also need the wave
    /// past shootAfterWave. Civilians have no case, so their gun is not touched.
    /// </summary>
    void Shooting()
    {
        switch (npcType)
        {
            case NPCType.Cop:
                if (gunCtrl != null && onShootingRange && GameManager.Instance.getCurrentWave() > shootAfterWave)
                {
                    gunCtrl.LicenseToKill(true);
                }
                else if (gunCtrl != null)
                {
                    gunCtrl.LicenseToKill(false);
                }
                break;
            case NPCType.Raider:
                if (gunCtrl != null && onShootingRange)
                {
                    gunCtrl.LicenseToKill(true);
                }
                else if (gunCtrl != null)
                {
                    gunCtrl.LicenseToKill(false);
                }
                break;
            case NPCType.Helper:
                if (gunCtrl != null && onShootingRange)
                {
                    gunCtrl.LicenseToKill(true);
                }
                else if (gunCtrl != null)
                {
                    gunCtrl.LicenseToKill(false);
                }
                break;

        }
    }

    /// <summary>
    /// Places the marker 5 units ahead of the car, pointing along dirToTarget.
    /// </summary>
    void DebugVisual()
    {
        if (!GameManager.Instance.doDebug || debugItem == null){
            return;
        }
        debugItem.transform.position = transform.position + transform.forward * 5f;
        debugItem.transform.rotation = Quaternion.LookRotation(dirToTarget);
    }

    // Update is called once per frame
    public void LateUpdate()
    {
        // All driving input is left unchanged while there is no target, while asleep or when
        // crashed.
        if (target == null || sleeping || carCtrl.isCrashed()) {
            return;
        }

        // With no wheel on the ground the agent is switched off, so Navigation skips path updates
        // until landing.
        if (carCtrl.groundedWheels < 1){
            navigator.enabled = false;
        } else {
            navigator.enabled = true;
        }

        // At game over the car coasts with zero throttle and brake, and nothing below runs.
        if (GameManager.Instance.isGameOver())
        {
            carCtrl.accel = 0f;
            carCtrl.brake = 0f;
            return;
        }

        Vector3 targetDist = target.position - transform.position;
        // Squared distance, so every threshold below is compared against a squared value.
        float targetDistMag = targetDist.sqrMagnitude;
        brakeTime = Mathf.Max(0, brakeTime - Time.fixedDeltaTime);

        switch (npcType)
        {
            case NPCType.Cop:
                // Unseen cops farther than sqrt(18000), about 134 units, are removed through their
                // Hitpoints.
                close = targetDistMag <= Mathf.Pow(followDistance, 2);
                if (!currentVisibility.isVisible)
                {
                    if (targetDistMag > 18000f && myHitpoints != null)
                    {
                        myHitpoints.RemoveEnemy();
                    }
                }
                break;
            case NPCType.Raider:
                close = targetDistMag <= Mathf.Pow(followDistance, 2);
                break;
            case NPCType.Helper:
                close = targetDistMag <= Mathf.Pow(followDistance, 2);
                break;
        }

        if (nonShooter)
        {
            onShootingRange = false;
        }
        else
        {
            // Example: shootDistance 10 puts the car in range within a squared distance of 100.
            onShootingRange = targetDistMag <= Mathf.Pow(shootDistance, 2);
        }

        // The "stoppedTime +=" inside the conditional already adds the step; the outer assignment
        // stores that same sum, so the timer grows by the frame time per LateUpdate while slow,
        // grounded and older than 8 s, and snaps to 0 otherwise.
        stoppedTime = (carCtrl.velMag < 0.8f && myLifeTime > 8 && carCtrl.grounded) ? stoppedTime += Time.deltaTime : 0f;

        /* Reverse from being stuck */
        if (!close)
        {
            // A reverse starts when both rays are blocked or the car has been stopped longer than
            // stopTimeReverse. It only starts when no reverse is running, and each start counts
            // one attempt.
            if ((left && right) || stoppedTime > stopTimeReverse)
            {
                if (reverseTime == 0f && myLifeTime > 8f )
                {
                    reverseTime = reverseAttemptTime;
                    reverseAttempts++;
                }
            }
        }
        // A negative resetReverseCount turns this off. Example with 1: the second attempt makes
        // reverseAttempts 2, which exceeds 1 and starts ReverseReset.
        if (!close && reverseAttempts > resetReverseCount && resetReverseCount >= 0)
        {
            StartCoroutine(ReverseReset());
        }
        // Counts down with the frame time, as this runs once per rendered frame.
        reverseTime = Mathf.Max(0, reverseTime - Time.deltaTime);

        /* Perform braking maneuver */
        if (reverseTime > 0f)
        {
            // While reversing, Braking sees reverseTime above 0 and sets brake 1 (or the handbrake
            // when paused), and steering and throttle are left as they were.
            Braking();
            return;
        }

        // Steering runs before this frame's obstacle check, so it reacts to left and right from
        // the last raycast pass.
        Steering();

        if (tryAvoidObstacles)
        {
            // No obstacle checks in the first 3 seconds after enabling; the flags are cleared
            // instead.
            if (Time.time > startingTime)
            { 
                AvoidObstacles();
            } else
            {
                left = false;
                right = false;
            }
        }
        else
        {
            left = false;
            right = false;
        }

        if (left || right)
        {
            carCtrl.ObstaclesAhead(true);
        }
        else
        {
            carCtrl.ObstaclesAhead(false);
        }

        if (carCtrl.velMag > 1f)
        {
            // Above 1 m/s the direction of travel is used, so lookDot stays between -1 and 1.
            lookDot = Vector3.Dot(carCtrl.vel.normalized, dirToTarget);
        }
        else
        {
            // Below 1 m/s the direction of travel is unreliable, so the car's facing is used.
            lookDot = Vector3.Dot(transform.forward, dirToTarget);
        }

        // Example with bounds 0.6 and 0.9: lookDot 0.5 turns amplification on, it stays on at 0.8,
        // and it turns off at 0.95.
        if (lookDot < targetAngleMin)
        {
            steerAmplifier = true;
        }
        if (lookDot > targetAngleMax)
        {
            steerAmplifier = false;
        }

        // Driving must run before Braking, because Braking reads pausedThrottle and
        // usingRandomThrottle that RandomThrottle may have just changed.
        Driving();
        Braking();

        if (steerAmplifier)
        {
            AmplifySteering();
        }
        else
        {
            // Restores the inspector top speed whenever amplification is off.
            carCtrl.topSpeedKMH = initTopSpeedKMH;
        }
    }

    /// <summary>
    /// Casts up to 100 units from one unit above the car toward the target on all layers. It
    /// reports true only if the first collider hit belongs to the target's hierarchy root.
    /// </summary>
    bool TargetInSight()
    {
        bool seesTarget = false;
        RaycastHit hit;
        Vector3 rayOrigin = gameObject.transform.position + Vector3.up;
        Vector3 rayDirection = target.position - transform.position;
        if (Physics.Raycast(rayOrigin, rayDirection, out hit, 100f))
        {
            if (hit.collider.transform.root == target)
            {
                seesTarget = true;
            }
        }
        return seesTarget;
    }

    void AvoidObstacles()
    {
        // Runs a raycast pass at most once per avoidanceRate seconds; between passes left and
        // right keep their last values.
        if (Time.time > avoidanceRate + lastAvoidance)
        {
            RaycastHit hit;
            Vector3 rayOrigin = gameObject.transform.position + Vector3.up;
            left = false;
            right = false;
            GameObject hitGO = null;
            GameObject rayparent = transform.root.gameObject;
            switch (npcType)
            {
                case NPCType.Cop:
                    if (Physics.Raycast(rayOrigin, transform.forward - transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        // Cops, raiders and helpers ignore the player and their own hierarchy;
                        // civilians treat the player as an obstacle.
                        if (hitGO.tag != "Player" && hitGO != rayparent)
                        {
                            left = true;
                            leftObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    if (Physics.Raycast(rayOrigin, transform.forward + transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO.tag != "Player" && hitGO != rayparent)
                        {
                            right = true;
                            rightObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    break;
                case NPCType.Raider:
                    if (Physics.Raycast(rayOrigin, transform.forward - transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO.tag != "Player" && hitGO != rayparent)
                        {
                            left = true;
                            leftObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    if (Physics.Raycast(rayOrigin, transform.forward + transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO.tag != "Player" && hitGO != rayparent)
                        {
                            right = true;
                            rightObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    break;
                case NPCType.Civilian:
                    // Civilians never count as close, so they can always start a reverse.
                    close = false;
                    if (Physics.Raycast(rayOrigin, transform.forward - transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO != rayparent)
                        {
                            left = true;
                            leftObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    if (Physics.Raycast(rayOrigin, transform.forward + transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO != rayparent)
                        {
                            right = true;
                            rightObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    break;
                case NPCType.Helper:
                    if (Physics.Raycast(rayOrigin, transform.forward - transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO.tag != "Player" && hitGO != rayparent)
                        {
                            left = true;
                            leftObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    if (Physics.Raycast(rayOrigin, transform.forward + transform.right * rayAngle, out hit, rayLength, rayMask))
                    {
                        hitGO = hit.collider.transform.root.gameObject;
                        if (hitGO.tag != "Player" && hitGO != rayparent)
                        {
                            right = true;
                            rightObstacleGO = hit.collider.gameObject.name;
                        }
                    }
                    break;
            }
            // Steers away from a single blocked side. When both sides are blocked the steer is
            // left alone and LateUpdate starts a reverse instead.
            if (left && !right)
            {
                carCtrl.tmpSteer = 0.7f;
            }
            else if (right && !left)
            {
                carCtrl.tmpSteer = -0.7f;
            }
            lastAvoidance = Time.time;
        }
    }

    public void SetAvoidance(bool status)
    {
        tryAvoidObstacles = status;
    }

    public void SetBlindness(bool status)
    {
        blind = status;
    }

    /// <summary>
    /// Turns the agent's desired velocity, or the straight line to the target when blind, into the
    /// flat unit heading dirToTarget. While an obstacle flag is set it returns before
    /// ChaserSteering, so the avoidance steer stays in place.
    /// </summary>
    void Steering ()
    {
        if (blind)
        {
            desiredVelocity2D = target.position - transform.position;
        }
        else if (navigator != null && navigator.isOnNavMesh)
        {
            desiredVelocity2D = navigator.desiredVelocity;
        }

        // Height is dropped so slopes do not tilt the heading.
        desiredVelocity2D.y = 0f;

        if (desiredVelocity2D == Vector3.zero)
        {
            dirToTarget = transform.forward;
        }
        else
        {
            dirToTarget = desiredVelocity2D.normalized; 
        }

        if (left || right)
        {
            return;
        }

        ChaserSteering();

    }

    /// <summary>
    /// Sets carCtrl.tmpSteer from how far the heading lies to the car's right. For cops, raiders
    /// and helpers it also rotates the car directly toward a far, visible target.
    /// </summary>
    void ChaserSteering()
    {
        if (pausedThrottle)
        {
            return;
        }

        /* Calculate the steering */
        Vector3 forward = transform.forward;
        Vector3 right = transform.right;
        // Both axes are flattened so steerDot measures only the horizontal offset; steerDot ranges
        // from -1 to 1.
        right.y = 0f;
        forward.y = 0f;
        forward.Normalize();
        right.Normalize();

        steerDot = Vector3.Dot(right, dirToTarget);

        // Power 2 softens small corrections while keeping the sign: steerDot 0.5 gives steer 0.25
        // instead of 0.5.
        int power = 1;
        
        if (close){
            power = 2;
        }
        else
        {
            switch (npcType)
            {
                case NPCType.Cop:
                    if (TargetInSight())
                    {
                        power = 2;
                    }
                    break;
                case NPCType.Raider:
                    if (TargetInSight())
                    {
                        power = 2;
                    }
                    break;
                case NPCType.Helper:
                    if (TargetInSight())
                    {
                        power = 2;
                    }
                    break;
            }
        }
        if (carCtrl.localVelocity.z >= -0.1f)
        {
            carCtrl.tmpSteer = Mathf.Abs(Mathf.Pow(steerDot, power)) * Mathf.Sign(steerDot);
        }
        else
        {
            // When rolling backwards the steer is inverted: the cross product's sign marks which
            // side the target is on, a target on the left (negative y) gives +1, one on the right
            // gives -1, and inside the narrow band the steer is -0.4.
            float angle = Vector3.Angle(right, dirToTarget);
            if ( (Vector3.Cross(forward,dirToTarget)).y < 0)
            {
                angle = -angle;
            }
            if (angle > targetAngleMin)
            {
                carCtrl.tmpSteer = -1;
            }
            else if (angle < -targetAngleMin)
            {
                carCtrl.tmpSteer = 1;
            }
            else
            {
                carCtrl.tmpSteer = -0.4f;
            }
        }

        // Rotation eases back up toward initAmplifiedRotSpeed while the target stays in sight;
        // otherwise it drops to 0.9, so the next sighting starts turning slowly.
        switch (npcType)
        {
            case NPCType.Cop:
                if (!close && TargetInSight() && !carCtrl.underAttack)
                {
                    amplifiedRotSpeed = Mathf.Lerp(amplifiedRotSpeed, initAmplifiedRotSpeed, Time.deltaTime);
                    Quaternion targetrotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetrotation, Time.deltaTime * amplifiedRotSpeed);

                }
                else
                {
                    amplifiedRotSpeed = 0.9f;
                }
                break;
            case NPCType.Raider:
                if (!close && TargetInSight() && !carCtrl.underAttack)
                {
                    kaasutus = 1f;
                    amplifiedRotSpeed = Mathf.Lerp(amplifiedRotSpeed, initAmplifiedRotSpeed, Time.deltaTime);
                    Quaternion targetrotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetrotation, Time.deltaTime * amplifiedRotSpeed);

                }
                else
                {
                    amplifiedRotSpeed = 0.9f;
                }
                break;
            case NPCType.Helper:
                if (!close && TargetInSight() && !carCtrl.underAttack)
                {
                    kaasutus = 1f;
                    amplifiedRotSpeed = Mathf.Lerp(amplifiedRotSpeed, initAmplifiedRotSpeed, Time.deltaTime);
                    Quaternion targetrotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetrotation, Time.deltaTime * amplifiedRotSpeed);

                }
                else
                {
                    amplifiedRotSpeed = 0.9f;
                }
                break;
        }
    }

    /// <summary>
    /// Used only by cops, from wave 6 on. Every throttleRate seconds while close it alternates
    /// between a full-throttle turbo burst and a handbrake pause; when not close it clears both
    /// states.
    /// </summary>
    void RandomThrottle()
    {
        if (GameManager.Instance.getCurrentWave() < 6 )
        {
            return;
        }

        if (Time.time > throttleRate + lastThrottle)
        {
            if (!close)
            {
                usingRandomThrottle = false;
                pausedThrottle = false;
                carCtrl.setTurbo(false);
                lastThrottle = Time.time;
            }
            else
            {
                float curTime = Time.time;
                usingRandomThrottle = !usingRandomThrottle;
                if (usingRandomThrottle)
                {
                    pausedThrottle = false;
                    kaasutus = 1f;
                    carCtrl.setTurbo(true);
                }
                else
                {
                    pausedThrottle = true;
                    carCtrl.setTurbo(false);
                    kaasutus = 0f;
                    // Pushes the next toggle one extra period ahead, so a pause lasts about 1.88
                    // seconds against a burst's 0.94.
                    curTime = curTime + throttleRate*1f;
                }

                lastThrottle = curTime;
            }
        }
    }

    /// <summary>
    /// Computes kaasutus per type and writes it to carCtrl.accel. In the cop and helper expressions
    /// &amp;&amp; binds before ||, so the first 3 seconds after enabling always count as the
    /// full-throttle case.
    /// </summary>
    void Driving()
    {

        switch (npcType)
        {
            case NPCType.Cop:
                if (!pausedThrottle)
                {
                    if (!usingRandomThrottle)
                    {
                        // Throttle eases toward 1 while steering is gentle (below 0.65) and the
                        // car is not reversing, and toward enemyMinimumThrottle otherwise.
                        kaasutus = (Time.time < startingTime || Mathf.Abs(carCtrl.tmpSteer) < 0.65f && reverseTime < 0.1f) ? Mathf.Lerp(kaasutus, 1f, Time.deltaTime * 5f) : Mathf.Lerp(kaasutus, enemyMinimumThrottle, Time.deltaTime * 2f);
                        /* Drive with ease of mind if the target enemy is faraway */
                        if ((target.position - transform.position).sqrMagnitude > 360f)
                        {
                            // Beyond sqrt(360), about 19 units, throttle eases toward 1.4, above
                            // the normal maximum of 1.
                            kaasutus = Mathf.Lerp(kaasutus, 1.4f, Time.deltaTime * 4f);
                        }

                        if (close && !usingRandomThrottle && slowDownClose && GameManager.Instance.getCurrentWave() < noSlowingDownAfterWave)
                        {
                            // Example: full throttle 1 close to the target becomes 0.24.
                            kaasutus = kaasutus * 0.24f;
                        }
                    }
                    else
                    {
                        kaasutus = 1f;
                    }
                }
                else
                {
                    kaasutus = 0f;
                }
                RandomThrottle();
                break;
            case NPCType.Raider:
                // Raiders snap to full throttle when not amplifying, not close, facing the
                // target's side (lookDot at least 0), grounded and not reversing; otherwise they
                // ease toward the minimum.
                kaasutus = (Time.time < startingTime || (!steerAmplifier && !close && lookDot >= 0f && carCtrl.groundedWheels > 0 && reverseTime < 0.1f)) ? 1f : Mathf.Lerp(kaasutus, enemyMinimumThrottle, Time.deltaTime * 4f);
                break;
            case NPCType.Civilian:
                // Civilians drive at full throttle unless airborne, reversing or blocked on either
                // side, when they ease toward 0.4.
                kaasutus = (Time.time < startingTime || carCtrl.groundedWheels > 0 && reverseTime < 0.1f && !left && !right) ? 1f : Mathf.Lerp(kaasutus, civilianMinimumThrottle, Time.deltaTime * 4f);
                break;
            case NPCType.Helper:
                kaasutus = (Time.time < startingTime || Mathf.Abs(carCtrl.tmpSteer) < 0.65f && reverseTime < 0.1f) ? Mathf.Lerp(kaasutus, 1f, Time.deltaTime * 5f) : Mathf.Lerp(kaasutus, enemyMinimumThrottle, Time.deltaTime * 2f);
                /* Drive with ease of mind if the target is faraway */
                if ((target.position - transform.position).sqrMagnitude > 324f)
                {
                    // Helpers use sqrt(324), 18 units, as the far threshold and 1.5 as the far
                    // throttle.
                    kaasutus = Mathf.Lerp(kaasutus, 1.5f, Time.deltaTime * 4f);
                }

                if (close && slowDownClose && GameManager.Instance.getCurrentWave() < noSlowingDownAfterWave)
                {
                    kaasutus = kaasutus * 0.2f;
                }
                break;
        }
        carCtrl.accel = kaasutus;
    }

    /// <summary>
    /// Sets carCtrl.brake, or the handbrake while a RandomThrottle pause is on, in which case brake
    /// is 0. During a turbo burst the brake is also 0.
    /// </summary>
    void Braking()
    {
       
        float brakeVal = 0f;
        if (pausedThrottle)
        {
            carCtrl.setHandbrake(true);
        }
        else{
            carCtrl.setHandbrake(false);
            if (!usingRandomThrottle)
            {
                float takaovaph = 0f;
                float setBreakTime = 0f;
                /* Use this when the target is in the back */
                if (lookDot < 0.5f && lookDot > 0f && carCtrl.localVelocity.z > 10f )
                {
                    // Brakes when the target sits 0 to 0.5 off the heading while moving forward
                    // faster than 10; for example lookDot 0.2 gives brake 0.3.
                    takaovaph = 0.5f - lookDot;
                }
                else
                {
                    takaovaph = 0f;
                }
                if (brakeTime > 0)
                {
                    setBreakTime = brakeTime * 0.2f;
                }
                else
                {
                    // Without a brakeTime countdown the fallback brake is 1.
                    setBreakTime = 1f;
                }
                /* Use either */
                if (reverseTime <= 0 && brakeTime == 0 && (!close || carCtrl.localVelocity.z <= 0.1f))
                    brakeVal = takaovaph;
                else
                    brakeVal = setBreakTime;
                // Example: close, moving forward and slowing down, the fallback brake 1 becomes
                // 0.2.
                if (close && slowDownClose && GameManager.Instance.getCurrentWave() < noSlowingDownAfterWave)
                {
                    brakeVal = brakeVal * 0.2f;
                }
            }
        }
        carCtrl.brake = brakeVal;
    }

    /// <summary>
    /// Rotates the car directly toward the target and eases top speed toward 70% of the inspector
    /// value; for example 100 km/h approaches 70. At 3 m/s or less it turns amplification off and
    /// restores the full top speed.
    /// </summary>
    void AmplifySteering()
    {
        /* Don't amplify steering when velocity is low */
        if (carCtrl.velMag <= 3f)
        {
            steerAmplifier = false;
            carCtrl.topSpeedKMH = initTopSpeedKMH;
            return;
        }
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), turnSpeed * Time.deltaTime);
        carCtrl.topSpeedKMH = Mathf.Lerp(carCtrl.topSpeedKMH, initTopSpeedKMH * 0.7f, Time.deltaTime);
    }

    /// <summary>
    /// Builds the agent on a child object at the car's origin. The car turns itself, so
    /// updateRotation is off, and the agent's rotation is copied from the car in Navigation.
    /// </summary>
    void CreateNavigator()
    {
        navigatorObject = new GameObject("Navigator");
        navigatorObject.transform.parent = transform;
        navigatorObject.transform.localPosition = Vector3.zero;
        navigatorObject.AddComponent<NavMeshAgent>();
        navigator = navigatorObject.GetComponent<NavMeshAgent>();
        navigator.radius = navigatorRad;
        navigator.speed = navigatorSpeed;
        navigator.height = 1f;
        // The integer Random.Range excludes its maximum, so priorities run from 50 to 98.
        navigator.avoidancePriority = UnityEngine.Random.Range(50,99);
        navigator.stoppingDistance = navStoppingDistance;
        navigator.autoBraking = navAutoBraking;
        navigator.updateRotation = false;
    }

    /// <summary>
    /// Clears the agent path and stops the rigidbody; position sync is paused around ResetPath and
    /// turned back on afterward.
    /// </summary>
    void ResetNavi()
    {
        navigator.updatePosition = false;
        if (navigator.isOnNavMesh && carCtrl.grounded)
        {
            navigator.ResetPath();
        }
        carCtrl.rb.velocity = Vector3.zero;
        carCtrl.rb.angularVelocity = Vector3.zero;
        navigator.updatePosition = true;
    }

    /// <summary>
    /// Clears reverse state so a car that is disabled and re-enabled starts without a pending
    /// reverse.
    /// </summary>
    private void OnDisable()
    {
        reverseAttempts = 0;
        reverseTime = 0f;
        reverseTime = 0f;
        stoppedTime = 0f;
    }

    /// <summary>
    /// Kills cars that have Hitpoints. A visible car without Hitpoints is lifted 1.5 units, faced
    /// along dirToTarget and pushed forward; an unseen one is deactivated.
    /// </summary>
    IEnumerator ReverseReset()
    {
        if (myHitpoints!= null)
        {
            myHitpoints.Kill();
        }
        else if (currentVisibility.isVisible)
        {
            carCtrl.grounded = false;
            // Counters are cleared before the yield so LateUpdate does not start the coroutine
            // again on the next frames.
            reverseAttempts = 0;
            reverseTime = 0f;
            stoppedTime = 0f;
            brakeTime = 0f;
            // The lift and push happen after the next physics step.
            yield return new WaitForFixedUpdate();
            carCtrl.grounded = false;
            transform.position += Vector3.up * 1.5f;
            carCtrl.rb.velocity = Vector3.zero;
            carCtrl.rb.angularVelocity = Vector3.zero;
            Quaternion rotation = Quaternion.LookRotation(dirToTarget, Vector3.up);
            transform.rotation = rotation;
            carCtrl.accel = 1f;
            carCtrl.rb.AddForce(transform.forward * 10f, ForceMode.VelocityChange);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Nothing changes when the agent is missing or off the NavMesh. Civilians are re-pathed at
    /// once; other types pick up the new target in Navigation on the next frame.
    /// </summary>
    public void ChangeTarget(Transform nextTarget)
    {
        if (navigator == null || !navigator.isOnNavMesh)
        {
            return;
        }

        string prevTarget = "N/A";
        string newTarget = "N/A";

        if (target != null)
        {
            prevTarget = target.gameObject.name;
        }
        if (nextTarget != null)
        {
            newTarget = nextTarget.gameObject.name;
        }

        target = nextTarget;

        switch (npcType)
        {
            case NPCType.Civilian:
                if (navigator.isOnNavMesh)
                {
                    navigator.ResetPath();
                    navigator.SetDestination(target.position);
                }
                break;
        }
    }
    /// <summary>
    /// Moves the car onto nextTarget's position, but its facing comes from the existing target
    /// field, which is not changed here.
    /// </summary>
    public void TeleportTarget(Transform nextTarget)
    {
        transform.position = nextTarget.position;
        ResetNavi();
        transform.rotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
    }

    /// <summary>
    /// Returns the tagged object nearest by squared distance, or null when none carry the tag.
    /// </summary>
    GameObject FindClosestTarget(string tagi)
    {
        GameObject[] taggedGameObjects = GameObject.FindGameObjectsWithTag(tagi);

        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in taggedGameObjects)
        {
            Vector3 diff = (go.transform.position - position);
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }

    /// <summary>
    /// Ignored when the component is disabled or the game is over. Any type is retargeted at the
    /// player, and a sleeping car is woken with its navigation and motion reset.
    /// </summary>
    public void Alert(){
        if (this.enabled == false || GameManager.Instance.isGameOver())
        {
            return;
        }
        switch (npcType)
        {
            case NPCType.Cop:
                MyDebug.Log("cop alerted!");
                GameManager.Instance.AlertCops();
                break;
            case NPCType.Raider:
                MyDebug.Log("raider alerted!");
                break;
            default:
                break;
        }
        target = GameManager.Instance.getPlayerTransform();
        if (sleeping)
        {
            sleeping = false;
            ResetNavi();
        }
    }
    /// <summary>
    /// Sets the waypoint group SeekTarget filters on; it affects only target searches made after
    /// the call.
    /// </summary>
    public void setID(int id)
    {
        pathID = id;
    }

    public int getID()
    {
        return pathID;
    }
}
