/*
 * Drives the player's car each frame: reads gamepad and mouse input, smooths steering and writes
 * steer, accel, brake, handbrake and turbo into carCtrl. It also manages health in Hitpoints. Heal
 * flags raised on GameManager are consumed once and turned into heals, while PlayerDamage compares
 * hp with the last frame's value to trigger damage effects, an extra-life respawn or the final
 * crash. Start builds a slightly smaller copy of the car mesh that flashes while GameManager
 * reports the player hidden. Update runs heals, then the damage check, then the game-over gate,
 * and only then the still check and input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PC : MonoBehaviour
{
    public GameObject crosshairPrefab;
    /// <summary>
    /// Spawned in Start far above the world (y 999) so it is out of sight until a mouse raycast
    /// first places it.
    /// </summary>
    GameObject crosshair;
    public CarControl carCtrl;
    public Hitpoints hp;
    /// <summary>
    /// Filled by Kontrolli from the gamepad triggers and copied into carCtrl by Update once
    /// Kontrolli returns.
    /// </summary>
    private float tmpAccel,tmpBrake;
    private float tmpSteer;
    public bool smoothSteer = true;
    /// <summary>
    /// Lerp factor for smoothed steering: at 60 fps, deltaTime * 8 ≈ 0.13, so each frame closes
    /// about 13% of the gap to the stick value.
    /// </summary>
    public float steerSensibility = 8f;

    float tmpRightStickX;
    float tmpRightStickY;
    public bool maxGear;
    /// <summary>
    /// Set once the car dies with no extra life left, so the crash branch in PlayerDamage runs only
    /// once.
    /// </summary>
    bool crashed;
    bool damaged;
    /// <summary>
    /// hp as of the last damage check or heal; heals refresh it so the next PlayerDamage measures
    /// damage from the healed value.
    /// </summary>
    int prevHitpoints;

    float currentStillTime;

    /// <summary>
    /// Cap used by BonusHP.
    /// </summary>
    int maxHP = 10;
    /// <summary>
    /// Seconds spent below speed 3 before AutoNudge fires.
    /// </summary>
    float maxStillTime = 4f;
    int bombCount = 10;

    float myMousePosX;
    float myMousePosY;
    /// <summary>
    /// Pixels the mouse must move on one axis since the last frame before the cursor is shown
    /// again.
    /// </summary>
    float mouseMoveTreshold = 10f;

    public MeshFilter myMesh;
    public Material copyMat;
    public Texture copyTex;
    /// <summary>
    /// Mesh copy built in Start; ccRend stays null when any of the three source references is
    /// missing.
    /// </summary>
    GameObject cc;
    MeshRenderer ccRend;

    float minTemp = 0f;
    float maxTemp = 1.7f;
    float overheatingSpeed = 1.15f;
    float gunTemperature;
    float coolingSpeed = 0.95f;
    bool coolingDown;

    /// <summary>
    /// Seconds between helicopter missiles; nextMissile holds the earliest time the next one may
    /// launch.
    /// </summary>
    float missileFireRate = 2.9f;
    float nextMissile;

    /// <summary>
    /// Mechanic heals 1 HP at most once per this many seconds.
    /// </summary>
    float mechanicDelay = 20f;
    float lastMechanic;

    /// <summary>
    /// The mesh copy stays shown until this time; it is pushed 0.58 s ahead on every frame the
    /// player is hidden.
    /// </summary>
    float ccRendTimer;

    float useRate = 5f;
    float lastUse;

    /// <summary>
    /// Trigger and stick values at or below 0.15 count as zero.
    /// </summary>
    float gamepadTreshold = 0.15f;

    CompassTarget kompassi;

    int damageValue = 0;

    /// <summary>
    /// Time of the last manual nudge, used for the 1 s cooldown in Kontrolli.
    /// </summary>
    float lastNudge;

    private void Start()
    {
        if (myMesh != null && copyMat != null && copyTex != null)
        {
            cc = new GameObject("MeshCopy");

            cc.layer = 5;
            // Sits 0.1 below the car at 95% scale and is parented to it, so it follows the car's
            // movement.
            cc.transform.position = myMesh.transform.position - Vector3.up * 0.1f;
            cc.transform.rotation = myMesh.transform.rotation;
            cc.transform.localScale = myMesh.transform.localScale * 0.95f;
            cc.transform.parent = transform;

            cc.AddComponent<MeshFilter>();
            cc.GetComponent<MeshFilter>().mesh = myMesh.mesh;
            cc.AddComponent<MeshRenderer>();
            ccRend = cc.GetComponent<MeshRenderer>();
            ccRend.material.shader = Shader.Find("Mobile/Particles/Additive");
            ccRend.material = copyMat;
            // The texture is set both as the main texture and under _ParticleTex, so a shader
            // reading either property gets it.
            ccRend.material.mainTexture = copyTex;
            ccRend.material.SetTexture("_ParticleTex", copyTex);
            ccRend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            ccRend.receiveShadows = false;
            // Hidden at start; Update toggles it.
            ccRend.enabled = false;
        }

        currentStillTime = 0f;
        crashed = false;
        hp.silentKill = true;
        if (crosshairPrefab != null)
        {
            crosshair = Instantiate(crosshairPrefab, Vector3.up * 999f, Quaternion.identity);
            crosshair.name = "crosshair_player_mouse";
        }
        if (carCtrl)
        {
            carCtrl.accel = 0f;
            // Turbo is switched off both on the car and in GameManager so the two start out in
            // agreement.
            carCtrl.setTurbo(false);
        }
        GameManager.Instance.setTurbo(false);
        gameObject.name = "PELAAJA";
        // Reports position every second, starting 1.5 s after Start.
        InvokeRepeating("ReportPos", 1.5f, 1f);
    }

    void ReportPos()
    {
        // Only grounded positions are reported, so positions taken mid-air during jumps or nudges
        // are not tracked.
        if (carCtrl.grounded)
        {
            GameManager.Instance.TrackPlayer(transform.position);
        }
    }

    void LoadCar()
    {
        int xHP = UpgradeManager.Instance.getBaseLevelHP() + UpgradeManager.Instance.getExtraHP();
        hp.SetupHP();
    }

    void PlayerStillCheck()
    {
        //if the player has been slow for too long
        //player will be lifted and turned around
        //counter is resetted when moving fast enough

        if (carCtrl.velMag < 3f)
        {
            // Example: at 60 fps, about 240 frames below speed 3 push the counter past
            // maxStillTime of 4 s.
            currentStillTime = currentStillTime + Time.deltaTime;
        }
        else
        {
            currentStillTime = 0f;
        }

        if (currentStillTime > maxStillTime) //activate auto nudge
        {
            MyDebug.Log("player has been still for too long. activate auto nudge.");

            // AutoNudge resets the counter, so a car that stays stuck is nudged again only every 4
            // s.
            AutoNudge();

            // Helicopters are alerted only during a chase and only if they are not already
            // alerted.
            if (GameManager.Instance.getChaseStatus() && !GameManager.Instance.isHelicopterAlerted())
            {
                GameManager.Instance.AlertHelicopters(true);
            }
        }
    }

    void AutoNudge()
    {
        currentStillTime = 0f;
        // Moves the transform directly, 3 units up and 163° around the world up axis, outside the
        // physics forces.
        transform.Translate(Vector3.up * 3f, Space.World);
        transform.Rotate(Vector3.up * 163f, Space.World);
    }

    void Developer()
    {
        // Keyboard shortcuts: H heals 3, J removes 1 HP, T teleports to the compass goal, N fires
        // a missile (still subject to ShootHelicopter's checks).
        if (Input.GetKeyDown(KeyCode.H))
        {
            PlayerGainHealth(3);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            PlayerLoseHealth();
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            TeleportPosition();
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            ShootHelicopter();
        }

    }

    void ShootHelicopter()
    {
        // Requires upgrade item 2 to be active.
        if (!UpgradeManager.Instance.isItemActive(2))
        {
            return;
        }

        if (Time.time < nextMissile)
        {
            return;
        }

        if (BulletPooler.current != null && BulletPooler.current.getHeliKiller() != null)
        {
            // Spawns 10 units above the car, pointing straight up.
            GameObject go = Instantiate(BulletPooler.current.getHeliKiller(), transform.position + Vector3.up * 10f, Quaternion.identity);
            go.transform.rotation = Quaternion.LookRotation(Vector3.up);
            go.name = "DEBUG_MISSILE_OHJUS";
            go.SetActive(true);

            // The cooldown starts only when a missile actually spawns, so a missing prefab does
            // not delay the next attempt.
            nextMissile = Time.time + missileFireRate;
        }
    }

    void Update()
    {

        if (GameManager.Instance == null || GamepadManager.Instance == null)
        {
            return;
        }

        if (GameManager.Instance.isPhotoMode())
        {
            return;
        }

        // Missiles fire automatically whenever a helicopter is in sight, limited by the item and
        // cooldown checks in ShootHelicopter.
        if (GameManager.Instance.isHelicopterOnSight())
        {
            ShootHelicopter();
        }
        // This flag is not cleared here, so 5 HP is requested every frame while it holds;
        // PlayerGainHealth stops once health is maxed.
        if (GameManager.Instance.getHeistEnd())
        {
            PlayerGainHealth(5);

        }
        if (GameManager.Instance.getHealthBonus())
        {
            // Each flag is cleared before healing so one pickup heals only once.
            GameManager.Instance.setHealthBonus(false);
            PlayerGainHealth(1); //GainHealth one health point
        }
        if (GameManager.Instance.getPointHeal())
        {
            GameManager.Instance.setPointHeal(false, GameManager.Instance.getHealthBonusPoint());
            PlayerGainHealth(GameManager.Instance.getHealthBonusPoint());
        }
        if (GameManager.Instance.getPercentualHeal())
        {
            GameManager.Instance.setPercentualHeal(false);
            PlayerGainHealthPercent(GameManager.Instance.getHealthBonusPercent());
        }
        if (GameManager.Instance.getHealthRestore())
        {
            GameManager.Instance.setHealthRestore(false);
            PlayerHealthRestored();
        }

        // Runs after the heals so they have already refreshed prevHitpoints, and before the
        // game-over return so hp is still reported after game over.
        PlayerDamage();
        if (GameManager.Instance.isGameOver())
        {
            return;
        }

        //motkotus check
        PlayerStillCheck();

        float horizontal = 0f;
        if (GamepadManager.Instance != null)
        {
            horizontal = GamepadManager.Instance.Steering();
        }
        else
        {
            horizontal = Input.GetAxis("Horizontal");
        }

        if (smoothSteer)
        {
            tmpSteer = Mathf.Lerp(tmpSteer, horizontal, Time.deltaTime * steerSensibility);
        }
        else
        {
            tmpSteer = horizontal;
        }

        // Steering is passed on every frame, before Kontrolli, even when Kontrolli returns early.
        carCtrl.tmpSteer = tmpSteer;

        Kontrolli();

        carCtrl.accel = tmpAccel;
        carCtrl.brake = tmpBrake;

        if (ccRend)
        {
            if (!GameManager.Instance.getPlayerVisibility())
            {
                ccRendTimer = Time.time + 0.58f;
            }

            // Example: if the player is hidden until time t, the copy stays shown until t + 0.58,
            // except after game over or in the GOAL and LIVE phases.
            if (Time.time < ccRendTimer && !GameManager.Instance.isGameOver() && GameManager.Instance.currentPhase != GameManager.GamePhase.GOAL && GameManager.Instance.currentPhase != GameManager.GamePhase.LIVE)
            {
                ccRend.enabled = true;
            }
            else
            {
                ccRend.enabled = false;
            }
        }
    }

    void Mechanic()
    {
        // Requires upgrade item 5 to be active.
        if (!UpgradeManager.Instance.isItemActive(5))
        {
            return;
        }

        if (Time.time > lastMechanic)
        {
            lastMechanic = Time.time + mechanicDelay;
            PlayerGainHealth(1);
        }

    }

    void ResetPosition()
    {

        GameObject goCam = null;
        Transform par = null;

        // The camera root is briefly parented to the car so it moves along with the respawn,
        // keeping its offset, then it is restored to its previous parent.
        if (GameObject.Find("maincamRoot") != null)
        {
            goCam = GameObject.Find("maincamRoot");
            par = goCam.transform.parent;
            goCam.transform.parent = transform;
        }

        transform.position = GameManager.Instance.getSpawnPos(5f);

        if (goCam)
        {
            goCam.transform.parent = par;
        }

        transform.rotation = Quaternion.identity;

        
        if (GetComponent<Rigidbody>() != null)
        {
            Rigidbody rox = GetComponent<Rigidbody>();

            if (rox)
            {
                rox.isKinematic = true;
                rox.isKinematic = false;
            }
        }

    }

    void TeleportPosition() //DEBUG
    {

        // The CompassTarget is looked up on first use and cached.
        if (kompassi == null && GetComponent<CompassTarget>() != null)
        {
            kompassi = GetComponent<CompassTarget>();
        }

        Vector3 goal = kompassi.getCurrentGoal() + Vector3.up * 5f;

        GameObject goCam = null;
        Transform par = null;

        if (GameObject.Find("maincamRoot") != null)
        {
            goCam = GameObject.Find("maincamRoot");
            par = goCam.transform.parent;
            goCam.transform.parent = transform;
        }

        transform.position = goal;


        if (goCam != null)
        {
            goCam.transform.parent = par;
        }
    }


    void FullRepair()
    {
        if (GameManager.Instance.isGameOver())
        {
            return;
        }

        // Requests 1000 HP through GainHP, then makes the result the new damage baseline.
        hp.GainHP(1000);
        damaged = false;
        prevHitpoints = hp.hp;

        if (GameManager.Instance.reBirth != null)
        {
            Instantiate(GameManager.Instance.reBirth, transform.position, Quaternion.identity);
        }

        MyDebug.Log("PLAYER-FULL-REPAIR Done.");
    }

    void PlayerLoseHealth()
    {
        hp.GotHit(1);
    }
    
    void PlayerGainHealth()
    {
        MyDebug.Log("PLAYER-GAIN-HEALTH");
        if (GameManager.Instance.isGameOver() || GameManager.Instance.isPlayerHealthMaxed())
        {
            return;
        }

        //play sound
        if (SoundManager.Instance != null && SoundManager.Instance.repairSFX != null)
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.repairSFX);
        }

        int xAmount = 1;

        hp.GainHP(xAmount);
        damaged = false;
        prevHitpoints = hp.hp;
    }

    public void PlayerGainHealth(int amount)
    {
        if (GameManager.Instance.isGameOver() || GameManager.Instance.isPlayerHealthMaxed())
        {
            return;
        }

        //play sound
        if (SoundManager.Instance != null && SoundManager.Instance.repairSFX != null)
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.repairSFX);
        }

        
        // damaged is cleared and prevHitpoints refreshed, so the higher hp is not compared against
        // an older, lower value.
        hp.GainHP(amount);

        damaged = false;
        prevHitpoints = hp.hp;
    }

    void PlayerGainHealthPercent(float percent)
    {
        // Used only for the log: 0.25 becomes 25.
        int xperc = (int)(percent * 100f);
        MyDebug.Log("Repair " + xperc + "%");
        if (GameManager.Instance.isGameOver() || GameManager.Instance.isPlayerHealthMaxed())
        {
            return;
        }

        //play sound
        if (SoundManager.Instance != null && SoundManager.Instance.repairSFX != null)
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.repairSFX);
        }

        int missingHP = GameManager.Instance.getCurrentMaxHP() - GameManager.Instance.getPlayerHP();
        MyDebug.Log("missingHP: " + missingHP);

        // Example: max 10 and current 4 give 6 missing; at 0.25 that is 1.5, and Ceil turns it
        // into 2, so any nonzero fraction heals at least 1.
        float cHP = (float)missingHP * percent;

        int rHP = (int)Mathf.Ceil(cHP);
        MyDebug.Log("adding: " + rHP + "HP");

        hp.GainHP(rHP);

        damaged = false;
        prevHitpoints = hp.hp;
    }

    void PlayerHealthRestored()
    {
        MyDebug.Log("TO THE MAX");

        if (GameManager.Instance.isGameOver() || GameManager.Instance.isPlayerHealthMaxed())
        {
            return;
        }

        //play sound
        if (SoundManager.Instance != null && SoundManager.Instance.repairSFX != null)
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.repairSFX);
        }

        // Heals exactly the gap between GameManager's current max HP and the player's HP.
        int missingHP = GameManager.Instance.getCurrentMaxHP() - GameManager.Instance.getPlayerHP();

        hp.GainHP(missingHP);

        damaged = false;
        prevHitpoints = hp.hp;
    }


    void PlayerDamage()
    {
        // hp is reported to GameManager every frame.
        GameManager.Instance.PlayerHealth(hp.hp);

        if (hp.hp < prevHitpoints)
        {
            damaged = true;

            // Example: prevHitpoints 7 and hp 5 give damageValue 2, which is passed to
            // ScreenShake.
            damageValue = prevHitpoints - hp.hp;
        }

        if (damaged)
        {
            GameManager.Instance.ColorDamage();

            GameManager.Instance.ScreenShake(damageValue);
        }

        // The baseline is reset after every check, so each drop triggers the colour and shake
        // effects once.
        damaged = false;
        prevHitpoints = hp.hp;

        if (hp.hp <= 0 && !crashed)
        {
            // With no extra life left, the car crashes: CarCrash is broadcast to this object and
            // its children and GameManager is told; otherwise a life is used to respawn with full
            // repair.
            if (GameManager.Instance.getExtraLife() <= 0)
            {
                crashed = true;
                BroadcastMessage("CarCrash");
                GameManager.Instance.CarCrash();
            }
            else
            {
                GameManager.Instance.useExtraLife();
                ResetPosition();
                FullRepair();

                UpgradeManager.Instance.ResetItemsExceptExtraLife();
            }
        }
    }

    void Shockwave()
    {
        Instantiate(GameManager.Instance.shockwave, transform.position, Quaternion.identity);
    }

    void BonusHP()
    {
        // Raises hp by one while it is below maxHP; a value at or above maxHP is set to maxHP.
        if (hp.hp < maxHP)
        {
            hp.hp++;
        }
        else
        {
            hp.hp = maxHP;
        }
    }

    void Stop()
    {
        carCtrl.accel = 0f;
        carCtrl.brake = 0f;

        if (GameManager.Instance != null)
        {
            GameManager.Instance.PlayerAim(0f, 0f);
        }
 
    }

    public void Kontrolli()
    {
        //mouse
        if (crosshair != null && crosshair.activeSelf)
        {
            // The crosshair is hidden at the start of every call and shown again only through
            // CrosshairVisibility.
            crosshair.SetActive(false);
        }

        // Dead zone example: a trigger at 0.1 gives 0, a trigger at 0.5 gives 0.5.
        if (GamepadManager.Instance.Accelerate() > gamepadTreshold) //gamepad
        {
            tmpAccel = GamepadManager.Instance.Accelerate();
        }
        else
        {
            tmpAccel = 0f;
        }


        // Brake and reverse are suppressed while GameManager reports isProhibited.
        if (GamepadManager.Instance.BrakeReverse() > gamepadTreshold && !GameManager.Instance.isProhibited()) //gamepad
        {
            tmpBrake = GamepadManager.Instance.BrakeReverse();
        }
        else
        {
            tmpBrake = 0f;
        }

        if (GamepadManager.Instance.Handbrake())
        {
            carCtrl.setHandbrake(true);
        }
        else
        {
            carCtrl.setHandbrake(false);
        }

        // carCtrl.accel is assigned by Update after Kontrolli returns, so this check sees the
        // previous frame's throttle.
        if (GameManager.Instance.getTurboBoost() && carCtrl.accel > 0.1f)
        {
            carCtrl.setTurbo(true);
            GameManager.Instance.setTurbo(true);
        }
        else
        {
            carCtrl.setTurbo(false);
            GameManager.Instance.setTurbo(false);
        }
        
        if (GamepadManager.Instance.Nudge())
        {
            // The nudge has a 1 s cooldown and a speed limit; these early returns skip the rest of
            // the method for that frame, including aiming and mouse handling.
            if (Time.time < lastNudge + 1f)
            {
                return;
            }

            if (carCtrl.velMag > GameManager.Instance.getMaximumVelocityForNudge())
            {
                return;
            }

            carCtrl.Unground(1);
            // Random.Range with ints excludes the upper bound, so the side and forward factors are
            // -2 to 1.
            carCtrl.rb.AddForce(transform.up + transform.right * Random.Range(-2, 2) + transform.forward * Random.Range(-2, 2) * GameManager.Instance.getNudgePower(), ForceMode.VelocityChange);
            // Spins the car by a random impulse of -1550 to 1549 around its up axis.
            carCtrl.rb.AddTorque(transform.up * (float)Random.Range(-1550, 1550), ForceMode.Impulse);
            lastNudge = Time.time;
        }

        tmpRightStickX = GamepadManager.Instance.HorizontalRightStick();
        tmpRightStickY = GamepadManager.Instance.VerticalRightStick();

        if (GameManager.Instance != null)
        {
            GameManager.Instance.PlayerAim(tmpRightStickX, tmpRightStickY);
        }

        if (GamepadManager.Instance.getDeviceCount() != 1)
        {
            // Unless exactly one device is counted, right-stick aim beyond the dead zone hides the
            // cursor and takes over from the mouse for this frame.
            if (Mathf.Abs(tmpRightStickX) > gamepadTreshold || Mathf.Abs(tmpRightStickY) > gamepadTreshold)
            {
                Cursor.visible = false;
                return;
            }
        }

        if (Input.mousePosition.x - myMousePosX > mouseMoveTreshold ||
            Input.mousePosition.x - myMousePosX < -mouseMoveTreshold ||
            Input.mousePosition.y - myMousePosY > mouseMoveTreshold ||
            Input.mousePosition.y - myMousePosY < -mouseMoveTreshold)
        {
            Cursor.visible = true;
        }

        // Positions are stored each frame, so the threshold measures movement per frame.
        myMousePosX = Input.mousePosition.x;
        myMousePosY = Input.mousePosition.y;

        if (Input.GetMouseButton(0))//mouse
        {
            // While the left button is held, a ray from the main camera through the cursor picks
            // the aim point; on a hit the crosshair floats 1 unit above it.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                GameManager.Instance.setMouseHit(hit.point);
                if (crosshair != null)
                {
                    crosshair.transform.position = hit.point + Vector3.up;
                }

                CrosshairVisibility(true);
            }
            else
            {
                GameManager.Instance.setMouseHit(false);
                CrosshairVisibility(false);
            }

        }
        else 
        {
            GameManager.Instance.setMouseHit(false);
            CrosshairVisibility(false);
        }
    }

    /// <summary>
    /// With a device count of 1, the crosshair is never toggled, but the mouse direction is still
    /// sent. The mouse direction is the crosshair's, so without a crosshair none is sent.
    /// </summary>
    void CrosshairVisibility(bool status)
    {
        if (GamepadManager.Instance.getDeviceCount() != 1)
        {
            //mouse
            if (crosshair != null)
            {
                crosshair.SetActive(status);
            }

            // Showing the crosshair signals full aim (1, 1) and sends the direction from the car
            // to the crosshair; hiding it sends zero aim.
            if (status) //mouse
            {
                if (GameManager.Instance != null)
                {
                    GameManager.Instance.PlayerAim(1f, 1f);
                }

                if (crosshair != null)
                {
                    Vector3 mouseDir = crosshair.transform.position - transform.position;
                    mouseDir.y = transform.position.y;
                    if (GameManager.Instance != null)
                    {
                        GameManager.Instance.PlayerMouseAim(mouseDir);
                    }
                }

            }
            else
            {
                if (GameManager.Instance != null)
                {
                    GameManager.Instance.PlayerAim(0f, 0f);
                }
            }
        }
        else if (crosshair != null)
        {
            Vector3 mouseDir = crosshair.transform.position - transform.position;
            mouseDir.y = transform.position.y;
            if (GameManager.Instance != null)
            {
                GameManager.Instance.PlayerMouseAim(mouseDir);
            }
        }
        
    }
}
