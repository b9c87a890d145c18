/*
 * Marks special task 1 done when the player enters this trigger and the game is still not over 2
 * seconds later. OnTriggerEnter arms the timer, and Update checks it once it expires. A finished
 * task ignores all later entries.
 */
using UnityEngine;

public class JumpOverRiver : MonoBehaviour {

    
    public bool triggered;
    public bool done;
    private int taskID = 1;

    public float debugTime;
    public float triggerTime;
    public float endTime;

    private float delay = 2f;

    void Update()
    {
        // debugTime copies Time.time every frame so the timer fields can be compared in the
        // inspector.
        debugTime = Time.time;
        if (done || !triggered || GameManager.Instance == null)
        {
            return;
        }

        MyDebug.Log("updateloop: JumpOverRiver");
        if (Time.time > endTime)
        {
            triggered = false;
            MyDebug.Log("reset trigger: JumpOverRiver");
            // If the game is over when the delay ends, the trigger is cleared without marking
            // done, so a later entry can arm it again.
            if (!GameManager.Instance.isGameOver())
            {
                Debug.Log("mark task done: JumpOverRiver");
                GameManager.Instance.SpecialTaskDone(MySceneLoader.loadedLevelName(), taskID);
                done = true;
            }
        }
    }
	
	void OnTriggerEnter(Collider other)
    {
        if (GameManager.Instance.isGameOver())
        {
            return;
        }

        if (triggered || done)
        {
            return;
        }

        // The player tag is accepted on the collider itself or on its root.
        if (other.transform.root.gameObject.tag == "Player" || other.gameObject.tag == "Player")
        {
            triggered = true;
            triggerTime = Time.time;
            endTime = triggerTime + delay;
            Debug.Log("JumpOverRiver triggered " + triggered + " done? " + done + " gamemanager:" + GameManager.Instance);
        }
    }
}
