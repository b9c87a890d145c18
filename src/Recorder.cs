/*
 * Samples this object's position and rotation up to 60 times per second while the game runs,
 * keeping only the latest frameCount samples. After GameManager reports game over, pressing R
 * strips most components from the object and its children and replays the saved poses from the
 * oldest, at the same rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class Recorder : MonoBehaviour {

    public bool gameStarted = false;
    public bool gameOver = false;

    public int frameCount = 300;
    List<Vector3> positions;
    List<Quaternion> rotations;
    [SerializeField]
    int index;
    int fps = 60;
    float period = 0.1f;
    [SerializeField]
    int framesRecorded;
    float nextActionTime;
    bool rewind = false;
    bool poistettu = false;

    void Start ()
    {
        // At 60 fps the period is about 0.0167 seconds; Update samples at most once per rendered
        // frame, so lower frame rates record fewer samples.
        period = 1f / fps;
        index = 0;

        positions = new List<Vector3>();
        rotations = new List<Quaternion>();
    }

    void Update ()
    {
        if(GameManager.Instance!=null)
        {
            gameStarted = GameManager.Instance.isGameStarted();
            gameOver = GameManager.Instance.isGameOver();
        }

        if(!gameStarted)
        {
            return;
        }

        if(!gameOver)
        {
            if (Time.time > nextActionTime ) 
            {
                nextActionTime = Time.time + period;
                Record();
            }
        }
        else
        {
            if(Input.GetKeyDown(KeyCode.R))
            {
                Rewind();
            }


            if(rewind)
            {
                if (Time.time > nextActionTime ) 
                {
                    nextActionTime = Time.time + period;
                    Play();
                }
            }
        }

    }

    void Record()
    {
        positions.Add(transform.position);
        rotations.Add(transform.rotation);

        // The oldest sample is dropped once the list passes frameCount: with 300, the 301st add
        // removes entry 0.
        if(positions.Count>frameCount)
        {
            positions.RemoveAt(0);
        }

        if(rotations.Count>frameCount)
        {
            rotations.RemoveAt(0);
        }

        framesRecorded+=1;

        if(framesRecorded>frameCount)
        {
            framesRecorded=frameCount;
        }
    }

    void Rewind()
    {
        if(!poistettu)
        {
            PoistaTurhat();
        }

        rewind = false;
        index = 0;
       
        transform.position = positions[index];
        transform.rotation = rotations[index];

        // With fewer samples than frameCount, frameCount shrinks to the sample count, so 120
        // samples make frameCount 120 and Play stays inside the list.
        if(positions.Count<frameCount)
        {
            frameCount = positions.Count;
        }

        // Zeroing nextActionTime makes the first Play run on the next Update.
        nextActionTime=0;
        rewind=true;
    }

    void Play()
    {
        transform.position = positions[index];
        transform.rotation = rotations[index];
        index+=1;

    
        // Replay stops once index reaches frameCount - 1, and rewind is cleared; pressing R again
        // restarts from the first pose.
        if(index>=frameCount-1)
        {
            rewind = false;
            index = frameCount-1;
        }
        
    }

    void PoistaTurhat()
    {
        poistettu = true;
        Component[] komponentit = this.GetComponentsInChildren<Component>();

        foreach (Component c in komponentit)
        {
       
            System.Type t = c.GetType();


            // Only these component types survive; everything else on the object and its children
            // is destroyed, and poistettu ensures this runs once.
            if(t != typeof(Transform) && t!= typeof(AudioListener) && t!= typeof(MeshFilter) && t!= typeof(Recorder) && t!= typeof(MeshRenderer))
            {
                Destroy(c);
            }
        }
    }

}
