/*
 * Plays a game's music, ambient loop, speech and sound effects from one persistent component
 * reached through the static Instance. Its three volume settings are indices into a six-entry step
 * table, saved in PlayerPrefs. Start loads and re-saves the steps, applies the effect step to the
 * global AudioListener and stops the effect sources. Game events then send clips to the pools
 * kanava and kanava1 (first idle source, else source 0), to a dedicated override, skid, speech or
 * nitro source, or to the music and ambient sources. Music and ambient set ignoreListenerVolume,
 * so only their own step scales them. StopMusic starts a fade that Update runs until both sources
 * are stopped.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Effect pool searched in order for an idle source by PlaySingle and RandomizeSfx; Start
    /// replaces an empty array with one holding sfxSource.
    /// </summary>
    public AudioSource[] kanava;
    /// <summary>
    /// Second effect pool, used by PlaySingle1 and by the hit and shot sets through RandomizeC1; it
    /// gets the same empty-array fallback in Start.
    /// </summary>
    public AudioSource[] kanava1;
    /// <summary>
    /// Single source for clips that must cut off their predecessor; OverridePlaySingle resets its
    /// pitch and volume before each clip.
    /// </summary>
    public AudioSource overrideChannel;
    public AudioSource skidChannel;
    public AudioSource sfxSource;
    public AudioSource ambientSource;
    public AudioSource musicSource;
    public AudioSource speechSource;

    public AudioClip selectSFX;
    public AudioClip activateSFX;
    public AudioClip startSFX;
    public AudioClip errorSFX;
    public AudioClip questionSFX;
    public AudioClip robberySFX;
    public AudioClip moneySFX;
    public AudioClip lottery;
    public AudioClip prize;
    public AudioClip slowmoSFX;
    public AudioClip nitroSFX;
    public AudioClip skidSFX;
    public AudioClip repairSFX;
    public AudioClip extraLifeSFX;
    public AudioClip hitgroundSFX;
    public AudioClip damageSFX;
    public AudioClip forcefieldSFX;
    public AudioClip turboSFX;
    public AudioClip[] damageSet;
    public AudioClip[] bulletDamageSet;
    public AudioClip gameoverSFX;

    public AudioClip music;
    public AudioClip[] musicTrack;
    public AudioClip ambientStart;
    public AudioClip ambientCops;
    public AudioClip ambientNoCops;

    public AudioClip[] startGetaway;
	public AudioClip[] endGetaway;
	public AudioClip[] duringGetaway;

    /// <summary>
    /// Set by StopMusic and consumed by Update, which fades music and ambient while it is true.
    /// </summary>
    public bool fadeOut = false;
    public bool fadeOutDone = false;

    public GameObject bustedMusic;

    /// <summary>
    /// Index into musicTrack; Start picks it at random and NextTrack and PreviousTrack step it with
    /// wrap-around.
    /// </summary>
    int chosenTrack;
    bool isPaused;
		
	public static SoundManager Instance = null;

    /// <summary>
    /// Bounds for the random pitch given to speech and to pooled effects; with .95 to 1.05 a clip
    /// plays at most 5% off its normal pitch.
    /// </summary>
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    /// <summary>
    /// Shared volume table: each set*Volume field is an index from 0 to 5 into it, and index 0 is
    /// treated as off by the play and label methods.
    /// </summary>
    float[] volSteps = { 0.0f,0.2f,0.4f,0.6f,0.8f,1.0f };
    /// <summary>
    /// Used by Load only when the matching PlayerPrefs key is absent.
    /// </summary>
    int defaultMusicVolume = 3;
    int defaultSfxVolume = 4;
    int defaultAmbientVolume = 3;

    int setMusicVolume = 3;
    int setSfxVolume = 4;
    int setAmbientVolume = 3;

    int vol = 10;

    /// <summary>
    /// Returns the step index, not the volume; getMusicVol returns the float from volSteps.
    /// </summary>
    public int getMusVol()
    {
        return setMusicVolume;
    }
    public int getSfxVol()
    {
        return setSfxVolume;
    }
    public int getAmbVol()
    {
        return setAmbientVolume;
    }
    // Use this for initialization
    void Awake()
    {
		//Check if there is already an instance of SoundManager
		if (Instance == null) 
		{
			//if not, set it to this.
			Instance = this;
		} 
		else if (Instance != this)
		{
			Destroy (gameObject);  
		}

		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Load followed by Save writes the clamped or default steps back, so all three keys exist
    /// afterwards. The effect step goes to AudioListener.volume, which scales every source that
    /// does not ignore listener volume.
    /// </summary>
    public void Start()
    {
        MyDebug.Log("soundmanager initialize");
        Load();
        Save();
        AudioListener.volume = volSteps[setSfxVolume];
        fadeOut = false;
        fadeOutDone = false;
        
		// An empty pool is replaced so the index-0 fallback in the play methods has a source to
		// use.
		if (kanava.Length < 1) {
			kanava = new AudioSource[1];
			kanava[0] = sfxSource;
		}
        for (int i = 0; i < kanava.Length; i++)
        {
            if (kanava[i].isPlaying)
            {
                kanava[i].Stop();
            }
        }

        if (kanava1.Length < 1)
        {
            kanava1 = new AudioSource[1];
            kanava1[0] = sfxSource;
        }

        for (int i = 0; i < kanava1.Length; i++)
        {
            if (kanava1[i].isPlaying)
            {
                kanava1[i].Stop();
            }
        }

        sfxSource.Stop();
        ambientSource.Stop();
        
		// The integer Random.Range excludes its upper bound, so the pick is a valid index from 0
		// to Length-1.
		chosenTrack = Random.Range(0, musicTrack.Length);
    }

    /// <summary>
    /// Each frame of a fade, Lerp moves both volumes toward 0 by a fraction deltaTime*2; at 60 fps
    /// that removes about 3.3% per frame. Lerp clamps its fraction to 1, so a frame longer than
    /// half a second drops the volume to 0 at once.
    /// </summary>
    public void Update()
    {
        if (!fadeOut)
            return;

        if (ambientSource.volume > 0.1f || musicSource.volume > 0.1f)
        {
            musicSource.volume = Mathf.Lerp(musicSource.volume, 0.0f, Time.deltaTime * 2.0f);
            ambientSource.volume = Mathf.Lerp(ambientSource.volume, 0.0f, Time.deltaTime * 2.0f);
        }
        else
        {
            ambientSource.Stop();
            musicSource.Stop();
            // The stop happens once: music started after it keeps playing. fadeOutDone stays set
            // until Reset or Start clears both flags.
            fadeOutDone = true;
            fadeOut = false;
        }
    }

    /// <summary>
    /// Only playing sources are paused, so a stopped source is not switched to a paused state.
    /// </summary>
    public void PauseAudio()
    {
        if (musicSource.isPlaying)
        {
            musicSource.Pause();
        }
        if (ambientSource.isPlaying)
        {
            ambientSource.Pause();
        }
    }
    public void UnPauseAudio()
    {
        musicSource.UnPause();
        ambientSource.UnPause();
    }

    /// <summary>
    /// Only raises the flag; playback stops later in Update, once both volumes have faded to 0.1 or
    /// below.
    /// </summary>
    public void StopMusic()
    {
        fadeOut = true;
    }
    /// <summary>
    /// Volume and ignoreListenerVolume are set before playback so the loop starts at the ambient
    /// step's level. At step 0 the clip is still assigned, but playback is stopped right after it
    /// starts.
    /// </summary>
    public void PlayAmbient(AudioClip clip)
    {
        ambientSource.clip = clip;
        ambientSource.volume = volSteps[setAmbientVolume];
        ambientSource.ignoreListenerVolume = true;
        MyDebug.Log("Ambient music activated. Vol:"+setAmbientVolume);
        if (ambientSource.isPlaying)
        {
            ambientSource.Stop();
        }
        ambientSource.Play();
        if (setAmbientVolume <= 0)
        {
            if (ambientSource.isPlaying)
            {
                ambientSource.Stop();
            }
        }
    }

    public void ContinueMusic()
    {
        MyDebug.Log("Music continues");
        // The revive comes during or after the game over's fade: it ends and the volumes return.
        fadeOut = false;
        musicSource.volume = volSteps[setMusicVolume];
        ambientSource.volume = volSteps[setAmbientVolume];
        musicSource.ignoreListenerVolume = true;
        musicSource.Play();
        ambientSource.ignoreListenerVolume = true;
        ambientSource.Play();
    }

    /// <summary>
    /// Leaves volume untouched, so the level is whatever the latest Reset, ContinueMusic,
    /// MusicVolume, MuteAll or fade left behind.
    /// </summary>
    public void PlayMusic(AudioClip clip)
    {
        MyDebug.Log("Music activated.");
        musicSource.Stop();
        musicSource.clip = clip;
        musicSource.ignoreListenerVolume = true;
        musicSource.Play();

    }

    /// <summary>
    /// Takes the first idle source in kanava; if all are busy f stays 0 and source 0 is restarted
    /// with the new clip. A null clip or effect step 0 plays nothing. Pitch is not reset here, so a
    /// reused source keeps the last random pitch from RandomizeSfx.
    /// </summary>
    public void PlaySingle(AudioClip clip)
    {

        if (!clip || setSfxVolume<=0)
            return;

        int f = 0;
        for(int i = 0; i< kanava.Length; i++)
        {
            if(!kanava[i].isPlaying)
            {
                f = i;
                break;
            }
        }
        kanava[f].clip = clip;
        kanava[f].Play();
    }

    /// <summary>
    /// The same clip is passed twice, so only the random pitch varies between calls.
    /// </summary>
    public void CollectedMoney()
    {
        RandomizeSfx(questionSFX, questionSFX);
    }

    /// <summary>
    /// Routed to kanava1; RandomizeC1 returns without sound when the set is null or empty.
    /// </summary>
    public void SomethingGotHit()
    {
        RandomizeC1(damageSet);
    }
    public void SomethingGotShot()
    {
        RandomizeC1(bulletDamageSet);
    }

    public void RobbedMoney()
    {
        OverridePlaySingle(robberySFX);
    }

    /// <summary>
    /// Makes no effect-step check, so it plays even with effects at step 0.
    /// </summary>
    public void OverridePlaySingle(AudioClip clip)
    {
        MyDebug.Log("Override play SFX.");
        if (clip == null)
            return;
        overrideChannel.pitch = 1.0f;
        overrideChannel.volume = 1.0f;
		if (overrideChannel.isPlaying) {
			overrideChannel.Stop ();
		}
        overrideChannel.clip = clip;
        overrideChannel.Play();
    }
    /// <summary>
    /// Same idle search as PlaySingle, over kanava1, with an explicit Stop before a busy source 0
    /// is reused.
    /// </summary>
    public void PlaySingle1(AudioClip clip)
    {
        if (!clip || setSfxVolume<=0)
            return;

        int f = 0;
        for (int i = 0; i < kanava1.Length; i++)
        {
            if (!kanava1[i].isPlaying)
            {
                f = i;
                break;
            }
        }
        if (kanava1[f].isPlaying)
        {
            kanava1[f].Stop();
        }
        kanava1[f].clip = clip;
        kanava1[f].Play();
    }

    /// <summary>
    /// Outside a running game, after game over or with effects off, the skid loop is forced off.
    /// Otherwise the call only acts on a change: it starts the loop if asked and silent, or stops
    /// it if told off while playing, so repeated per-frame calls do nothing. Each change refreshes
    /// the volume from the effect step.
    /// </summary>
    public void RelaxJustSkidding(bool doSkid)
    {
        if (!GameManager.Instance.isGameStarted() || GameManager.Instance.isGameOver() || setSfxVolume <= 0)
        {
            doSkid = false;
            if (skidChannel.isPlaying)
            {
                skidChannel.Stop();
            }
            return;
        }
        if (doSkid && skidChannel.isPlaying)
            return;

        if (!doSkid && !skidChannel.isPlaying)
            return;

        skidChannel.volume = volSteps[setSfxVolume];
        skidChannel.clip = skidSFX;
        if (doSkid)
        {
            skidChannel.Play();
        }
        else
        {
            skidChannel.Stop();
        }
    }

    public void SlowMo()
    {
        OverridePlaySingle(slowmoSFX);
    }

    /// <summary>
    /// Undoes fades, mutes and PitchAll's silenced effects: it restores the step volumes, clears
    /// both fade flags, stops the pools and sfxSource, and sets pool volume back to 1. Music,
    /// ambient, skid and speech sources keep playing.
    /// </summary>
    public void Reset()
    {
        if (overrideChannel.isPlaying)
        {
            overrideChannel.Stop();
        }
        musicSource.volume = volSteps[setMusicVolume];
        ambientSource.volume = volSteps[setAmbientVolume];
        AudioListener.volume = volSteps[setSfxVolume];
        fadeOut = false;
        fadeOutDone = false;

        for (int i = 0; i < kanava.Length; i++)
        {
            if (kanava[i].isPlaying)
            {
                kanava[i].Stop();
            }
        }
        for (int i = 0; i < kanava1.Length; i++)
        {
            if (kanava1[i].isPlaying)
            {
                kanava1[i].Stop();
            }
        }

        sfxSource.Stop();
        SFXChannelsVolume(1.0f);
        
    }

    /// <summary>
    /// Reset runs first so the volumes are restored before the start clips begin.
    /// </summary>
    public void GameStart()
    {
        MyDebug.Log("soundmanager resets");
        Reset();

        PlayMusic(ambientStart);

        PlayAmbient(ambientNoCops);
    }

    /// <summary>
    /// The skid loop is stopped first so it does not run under the game-over sound.
    /// </summary>
    public void GameOver()
    {
        RelaxJustSkidding(false);
        OverridePlaySingle(gameoverSFX);
    }

    /// <summary>
    /// Phase 0 picks from the start set, phase 1 from the during set, and any other value from the
    /// end set.
    /// </summary>
    public void GetawaySpeech(int phase)
    {
        if (phase == 0)
        {
            RandomizeSpeech(startGetaway);
        }else if (phase == 1)
        {
            RandomizeSpeech(duringGetaway);
        }
        else
        {
            RandomizeSpeech(endGetaway);
        }
    }

    /// <summary>
    /// Speech has a single source, so a new line interrupts the current one.
    /// </summary>
    public void RandomizeSpeech(params AudioClip[] clips)
    {
        if (setSfxVolume <= 0)
            return;
        //Choose a random clip from the array.
        int randomIndex = Random.Range(0, clips.Length);
        

        //Set a random pitch for speech
       
        float speechPitch = Random.Range(lowPitchRange, highPitchRange);
        speechSource.pitch = speechPitch;

        //Set the clip to the clip at our randomly chosen index.
        speechSource.clip = clips[randomIndex];

        //Play the clip.
        speechSource.Play();
    }

    public void ChasePhase()
    {
        NextTrack();
        PlayAmbient(ambientCops);
    }

    /// <summary>
    /// Wraps forward, for example with 3 tracks index 2 becomes 3 and then 0.
    /// </summary>
    public void NextTrack()
    {
        chosenTrack++;
        if(chosenTrack>= musicTrack.Length)
        {
            chosenTrack = 0;
        }
        PlayMusic(musicTrack[chosenTrack]);
    }
    /// <summary>
    /// Wraps backward, for example index 0 becomes -1 and then Length-1.
    /// </summary>
    public void PreviousTrack()
    {
        chosenTrack--;
        if (chosenTrack < 0)
        {
            chosenTrack = musicTrack.Length-1;
        }
        PlayMusic(musicTrack[chosenTrack]);
    }

    public void GroundHit()
    {
        RandomizeSfx(hitgroundSFX, hitgroundSFX);
    }

    /// <summary>
    /// The pitch is written to the chosen source and stays there until that source is assigned a
    /// new one.
    /// </summary>
    public void RandomizeSfx(params AudioClip[] clips)
    {
        if (setSfxVolume <= 0)
            return;
        //Choose a random clip from the array.
        int randomIndex = Random.Range(0, clips.Length);

        //Set a random pitch for the sfx sound.

        float randomPitch = Random.Range(lowPitchRange, highPitchRange);
        int f = 0;
        for (int i = 0; i < kanava.Length; i++)
        {
            if (!kanava[i].isPlaying)
            {
                f = i;
                break;
            }
        }
        kanava[f].pitch = randomPitch;
        kanava[f].clip = clips[randomIndex];
        kanava[f].Play();

    }
    /// <summary>
    /// Unlike RandomizeSfx it guards against a null or empty set before indexing it.
    /// </summary>
    void RandomizeC1(params AudioClip[] clips)
    {

        if (clips == null || clips.Length < 1 || setSfxVolume <= 0)
            return;
        //Choose a random clip from the array.
        int randomIndex = Random.Range(0, clips.Length);

        //Set a random pitch for the sfx sound.

        float randomPitch = Random.Range(lowPitchRange, highPitchRange);
        int f = 0;
        for (int i = 0; i < kanava1.Length; i++)
        {
            if (!kanava1[i].isPlaying)
            {
                f = i;
                break;
            }
        }
        if (kanava1[f].isPlaying)
        {
            kanava1[f].Stop();
        }
        kanava1[f].pitch = randomPitch;
        kanava1[f].clip = clips[randomIndex];
        kanava1[f].Play();

    }
    public float getMusicVol()
    {
        return volSteps[setMusicVolume];
    }
    /// <summary>
    /// Any positive or negative direction is reduced to one step, and 0 just reapplies the volume
    /// and saves. Raising from step 5 wraps to 0 and stops the music; lowering from 0 wraps to 5.
    /// For example, step 5 +1 gives 6, then 0 and stopped, and the next +1 gives 1, which restarts
    /// playback.
    /// </summary>
    public void MusicVolume(int suunta)
    {
        if (suunta < 0)
        { suunta = -1; }
        else if (suunta > 0)
        { suunta = 1; }

        bool wasOff = setMusicVolume <= 0;
        setMusicVolume += suunta;
        if (setMusicVolume >= volSteps.Length)
        {
            setMusicVolume = 0;
            if (musicSource.isPlaying)
            {
                musicSource.Stop();
            }
        }
        else if (setMusicVolume < 0)
        {
            setMusicVolume = volSteps.Length - 1;
        }
        musicSource.volume = volSteps[setMusicVolume];
        // Raising the step from off restarts the music that the wrap to off stopped.
        if (wasOff && setMusicVolume > 0 && !musicSource.isPlaying)
        {
            musicSource.Play();
        }
        Save();

    }

    /// <summary>
    /// Steps and wraps like MusicVolume. During a game with effects on, a silent ambient source is
    /// restarted with the chase or calm loop according to GameManager's chase status; PlayAmbient
    /// itself stops it again when the new step is 0.
    /// </summary>
    public void AmbientVolume(int suunta)
    {
        if (suunta < 0)
        { suunta = -1; }
        else if (suunta > 0)
        { suunta = 1; }

        setAmbientVolume += suunta;
        if (setAmbientVolume >= volSteps.Length)
        {
            setAmbientVolume = 0;
            if (ambientSource.isPlaying)
            {
                ambientSource.Stop();
            }
        }
        else if (setAmbientVolume < 0)
        {
            setAmbientVolume = volSteps.Length - 1;
        }
        if (GameManager.Instance.isGameStarted() && setSfxVolume>0)
        {
            if (!ambientSource.isPlaying)
            {
                if (GameManager.Instance.getChaseStatus())
                {
                    PlayAmbient(ambientCops);
                }
                else
                {
                    PlayAmbient(ambientNoCops);
                }
            }
        }
        ambientSource.volume = volSteps[setAmbientVolume];
        Save();
    }

    public void ForcefieldHit()
    {
        RandomizeSfx(forcefieldSFX, forcefieldSFX);
    }

    public void  MenuSelection()
    {
        RandomizeSfx(selectSFX, selectSFX);
    }
    public void MenuActivate()
    {
        RandomizeSfx(activateSFX, activateSFX);
    }

    public void MenuStart()
    {
        RandomizeSfx(startSFX, startSFX);
    }

    /// <summary>
    /// A busy sfxSource is left alone, so repeated calls do not retrigger the nitro clip.
    /// </summary>
    public void UseNitro()
    {
        if (sfxSource.isPlaying)
            return;
        sfxSource.clip = nitroSFX;
        sfxSource.Play();
    }

    public void TakePhoto()
    {
        PlaySingle(questionSFX);
    }

    public void MenuError()
    {
        PlaySingle(errorSFX);
    }

    public void MenuQuestion()
    {
        PlaySingle(questionSFX);
    }
    /// <summary>
    /// Wrapping up to 0 also forces the ambient step to 0 and stops the loop, and wrapping down
    /// from 0 sets ambient to 5 as well; other steps leave ambient alone. Changing
    /// AudioListener.volume affects every source that does not ignore listener volume.
    /// </summary>
    public void SFXVolume(int suunta)
    {
        if (suunta < 0)
        { suunta = -1; }
        else if (suunta > 0)
        { suunta = 1; }

        setSfxVolume += suunta;
        if (setSfxVolume >= volSteps.Length)
        {
            setSfxVolume = 0;
            setAmbientVolume = 0;
            if (ambientSource.isPlaying)
            {
                ambientSource.Stop();
            }
        } else if (setSfxVolume < 0)
        {
            setSfxVolume = volSteps.Length-1;
            setAmbientVolume = setSfxVolume;
        }
        sfxSource.volume = volSteps[setSfxVolume];
        AudioListener.volume = volSteps[setSfxVolume];
        if (GameManager.Instance.isGameStarted() && setAmbientVolume > 0)
        {
            if (!ambientSource.isPlaying)
            {
                if (GameManager.Instance.getChaseStatus())
                {
                    PlayAmbient(ambientCops);
                }
                else
                {
                    PlayAmbient(ambientNoCops);
                }
            }
        }
        ambientSource.volume = volSteps[setAmbientVolume];
        Save();
    }


    /// <summary>
    /// The step is rounded to whole tenths before scaling, so float error stays out of the label;
    /// step 2 gives 0.4, then 4, then "40%".
    /// </summary>
    public string strMusicVolume()
    {
        int percent = Mathf.RoundToInt(volSteps[setMusicVolume] * 10);
        percent = 10 * percent;
        string retu = "";
        if (percent > 0)
        {
            retu = percent + "%";
        }
        else
        {
            retu = "OFF";
        }
        return retu;
    }

    public string strSFXVolume()
    {
        int percent = Mathf.RoundToInt(volSteps[setSfxVolume] * 10);
        percent = 10 * percent;
        string retu = "";
        if (percent > 0)
        {
            retu = percent + "%";
        }
        else
        {
            retu = "OFF";
        }
        return retu;
    }

    public string strAmbientVolume()
    {
        string retu = "";
        if (setAmbientVolume > 0)
        {
            // Whole tenths scaled to a percentage, as in the other two labels: step 3 shows "60%".
            retu = (10 * Mathf.RoundToInt(volSteps[setAmbientVolume] * 10)) + "%";
        }
        else
        {
            retu = "OFF";
        }
        return retu;
    }

    public int getSFXVolume()
    {
        return setSfxVolume;
    }
    public int getMusicVolume()
    {
        return setMusicVolume;
    }
    public int getAmbientVolume()
    {
        return setAmbientVolume;
    }

    /// <summary>
    /// Each call spawns a new copy of the prefab; the copy is not tracked or removed here.
    /// </summary>
    public void PlayBustedMusic()
    {
        if (bustedMusic)
        {
             Instantiate(bustedMusic);
        }
    }


    /// <summary>
    /// Music and ambient are pitched; below 1.0 the effect sources are muted instead of pitched,
    /// and any value of 1.0 or more restores them to full volume.
    /// </summary>
    public void PitchAll(float pitching)
    {
        musicSource.pitch = pitching;
        ambientSource.pitch = pitching;
        if (pitching < 1.0f)
        {
            SFXChannelsVolume(0.0f);
        }else
        {
            SFXChannelsVolume(1.0f);
        }
    }

    /// <summary>
    /// Sets source volumes directly, without changing the saved step; for sources that follow the
    /// listener, the level heard is this value times AudioListener.volume.
    /// </summary>
    public void SFXChannelsVolume(float vola)
    {
        sfxSource.volume = vola;
        if (kanava.Length > 0)
        {
            for (int i = 0; i < kanava.Length; i++)
            {
                kanava[i].volume = vola;
            }
        }
        if (kanava1.Length > 0)
        {
            for (int i = 0; i < kanava1.Length; i++)
            {
                kanava1[i].volume = vola;
            }
        }
    }
        
    /// <summary>
    /// Unmuting restores levels from the steps but does not restart any stopped source.
    /// </summary>
    public void MuteAll(bool mute)
    {
        if (mute)
        {
            ambientSource.volume = 0;
            musicSource.volume = 0;
            AudioListener.volume = 0;
        }
        else
        {
            ambientSource.volume = volSteps[setAmbientVolume];
            musicSource.volume = volSteps[setMusicVolume];
            AudioListener.volume = volSteps[setSfxVolume];
        }
    }

    /// <summary>
    /// Keys must match those read in Load.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("MusicVolStep", setMusicVolume);
        PlayerPrefs.SetInt("SfxVolStep", setSfxVolume);
        PlayerPrefs.SetInt("AmbientVolStep", setAmbientVolume);
    }
    /// <summary>
    /// Stored values are clamped to the table range, for example a stored 9 becomes step 5.
    /// </summary>
    void Load()
    {
        if (PlayerPrefs.HasKey("MusicVolStep"))
        {
            setMusicVolume = PlayerPrefs.GetInt("MusicVolStep");
            setMusicVolume = Mathf.Clamp(setMusicVolume, 0, volSteps.Length - 1);
        }
        else
        {
            setMusicVolume = defaultMusicVolume;
        }

        if (PlayerPrefs.HasKey("SfxVolStep"))
        {
            setSfxVolume = PlayerPrefs.GetInt("SfxVolStep");
            setSfxVolume = Mathf.Clamp(setSfxVolume, 0, volSteps.Length - 1);
        }
        else
        {
            setSfxVolume = defaultSfxVolume;
        }

        if (PlayerPrefs.HasKey("AmbientVolStep"))
        {
            setAmbientVolume = PlayerPrefs.GetInt("AmbientVolStep");
            setAmbientVolume = Mathf.Clamp(setAmbientVolume, 0, volSteps.Length - 1);
        }
        else
        {
            setAmbientVolume = defaultAmbientVolume;
        }


    }
    public void Delete()
    {
    }
    /// <summary>
    /// isPaused follows application focus and pause events.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
            isPaused = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
            isPaused = pauseStatus;
    }
}
