using UnityEngine;
using DG.Tweening;

/// <summary>
/// Follows the path either through per-step motion with obstacle braking, or through a looping
/// DOTween path on the rigidbody.
/// </summary>
public class TrainPathAgent : MonoBehaviour 
{
	private MeshFilter myMeshFilter;
	public Mesh[] myMesh;

	private Transform[] controlPath;
	private Vector3[] pathPoints;
	private float pathLength;
	private Vector3 coordinateOnPath;
	private float pathPercent;
	private float pathPosition;

	private bool useDoTween;
	private Rigidbody rb;
	private int myIndex;
	private bool obstacle;
	private Quaternion wantedRot;
	private int tehdytKierrokset;
	private float drivingTime;

	public LayerMask layerMask;
	private Vector3 dirToTarget = Vector3.forward;

	public float speed = 15f;
	private float turnSpeed = 2.5f;
	private float percentsPerSecond = 0.008f;
	private float pathDuration = 8f;
	private float myPercentualLength = 0.01f;
	private float fullDuration = 30f;

	void Start()
	{

		if (rb == null)
		{
			rb = this.GetComponent<Rigidbody>();
		}
			
		if (myMeshFilter == null)
		{
			myMeshFilter = this.GetComponent<MeshFilter>();
		}
	}

	public void SetupPath(int index, Transform[] waypoints, float dur, float length, float percent, float myLength, bool dotween)
	{
		// SetupPath runs right after Instantiate, before Start, so the components are fetched here
		// too.
		if (rb == null)
		{
			rb = this.GetComponent<Rigidbody>();
		}

		if (myMeshFilter == null)
		{
			myMeshFilter = this.GetComponent<MeshFilter>();
		}

		useDoTween = dotween;
		myIndex = index;

		pathPercent = percent;
		pathDuration = dur;

		pathLength = length;
		pathPosition = pathLength * pathPercent;

		controlPath = waypoints;
		pathPoints = new Vector3[controlPath.Length];

		// For example, speed 15 on a 300-unit path gives 0.05 of a lap per second and a 20 second
		// lap.
		percentsPerSecond = speed / pathLength;
		fullDuration = pathLength / speed;

		myPercentualLength = myLength;

		if (useDoTween)
		{
			for (int pe = 0; pe < controlPath.Length; pe++)
			{
				pathPoints[pe] = controlPath[pe].position;
			}

			// Places and faces the car at the path start before the tween. Spacing in this mode
			// comes only from the spawn delay.
			Teleport(0);

			// Globaali lokitus vain virheille
			DG.Tweening.DOTween.Init( recycleAllByDefault: false, useSafeMode: true, logBehaviour: DG.Tweening.LogBehaviour.ErrorsOnly );

			DoTweenTest();

			// Picks a new look once per lap.
			InvokeRepeating("RandomMesh", pathDuration, pathDuration);
		}
	}
	
	void FixedUpdate ()
	{
		// The tween moves the rigidbody in this mode, so the per-step motion must not also move
		// the car.
		if (useDoTween)
		{
			return;
		}

		// The obstacle flag is set first so ConstantSpeed brakes in this same step. Rotation is
		// taken last, from the updated pathPercent.
		AvoidObstacles(14f);
		ConstantSpeed();
		Driving ();
		SmoothRotateAgent();
	}

	void AvoidObstacles(float distance)
	{
		obstacle = false;

		Debug.DrawRay(this.transform.position + Vector3.up, this.transform.forward * distance, Color.green);

		RaycastHit hit;

		// The ray starts 1 unit above the pivot. layerMask must leave out the car's own collider,
		// or the car always brakes.
		if (Physics.Raycast(transform.position + Vector3.up, transform.forward, out hit, distance, layerMask))
		{
			// Hitting anself prevented with layermask.
			obstacle = true;
		}
	}

	// Move along the path
	void SamplePos()
	{
		if (!obstacle)
		{
			pathPosition += Time.deltaTime * speed;
		}

		if (pathPosition >= pathLength)
		{
			pathPosition = 0;
		}

		// Important, uninterupted, move along the path position as a percentage value. Value is 0-1. Loops back to 0.
		pathPercent = pathPosition / pathLength;

		if (pathPercent >= 1)
		{
			Teleport(0);
		}

		// Sets Vector3 point of path for driving coordinateOnPath.
		coordinateOnPath = iTween.PointOnPath(controlPath, pathPercent);
	}

	// Set objects position to a coordinate on path. Only purpose of this method is to make it human readable.
	void Driving()
	{
		this.transform.position = coordinateOnPath;
	}

	void SmoothRotateAgent()
	{
		// Rotate towards current position on path, and a couple clicks ahead to create tunring arc.
		dirToTarget = pointOnPath(pathPercent + 0.01f) - pointOnPath(pathPercent);

		wantedRot = Quaternion.LookRotation(dirToTarget, this.transform.up);

		// With turnSpeed 2.5 and a 0.02 step, each step turns 5% of the remaining angle, which
		// eases into curves.
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, wantedRot, turnSpeed * Time.deltaTime);
	}

	// Set agent to start of path.
	void Teleport(float percentage)
	{
		pathPercent = percentage;

		Vector3 coordinateOnPath = iTween.PointOnPath(controlPath, pathPercent);
		this.transform.position = coordinateOnPath;

		dirToTarget = pointOnPath(pathPercent + 0.01f) - pointOnPath(pathPercent);

		this.transform.rotation = Quaternion.LookRotation(dirToTarget, this.transform.up);

		RandomMesh();
	}

	// Aliohjelma vähentää koodin toistoa.
	Vector3 pointOnPath(float polunProsentti)
	{
		return iTween.PointOnPath(controlPath, polunProsentti);
	}

	void RandomMesh()
	{
		// The engine, index 0, keeps its mesh. A swap needs at least two meshes.
		if (myIndex > 0 && myMesh != null && myMeshFilter != null)
		{
			if (myMesh.Length > 1)
			{
				myMeshFilter.mesh = myMesh[Random.Range(0, myMesh.Length)];
			}
		}
	}

	// Liukuhihnan logiikka menee paskaksi jo lyhyillä 5 metrin yms. radoilla. Jää varastoon. Vaatii hidastusalueita toimiakseen, ts. lisää koodia.
	void LengthSpeed()
	{
		drivingTime += Time.deltaTime;
		pathPercent = drivingTime / fullDuration - myPercentualLength;

		if (pathPercent >= 1)
		{
			Teleport(0);

			tehdytKierrokset += 1;
			drivingTime = 0;
		}
		else if (pathPercent < 0)
		{
			pathPercent = 0;
		}


		// Sets Vector3 point of path for driving coordinateOnPath.
		coordinateOnPath = iTween.PointOnPath(controlPath, pathPercent);
	}

	// Kun tietää kuinka monessa sekunnissa ja prosentissa agentti kulkee yhden framen, etäisyys on vakio painoi kuinka lyhyt tai pitkä polku oli riippumatta.
	void ConstantSpeed()
	{
		// Anchor at one second, based on small percentual movements of agent.
		float anchor = percentsPerSecond * Time.deltaTime;

		// Find position on path one frame ahead.
		Vector3 pointAhead = iTween.PointOnPath(controlPath, pathPercent + anchor);

		// Get the difference to current position the agent.
		float length = (pointAhead - this.transform.position).magnitude;

		// Distance divided by time give distance per this frame.
		float distance = length / Time.deltaTime;

		// Wanted speed divided by the measured speed gives the correction ratio.
		float maarv = speed / distance;

		if (!obstacle)
		{
			pathPercent += anchor * maarv;
		}

		// Wrapping through Teleport also picks a new mesh on each lap.
		if (pathPercent >= 1)
		{
			Teleport(0);
		}
		else if (pathPercent < 0)
		{
			pathPercent = 0.95f;   // Set to value just under rounded up likewise initial positioning.
		}

		// Sets the Vector3 target position for coordinateOnPath.
		coordinateOnPath = iTween.PointOnPath(controlPath, pathPercent);
	}

	/// <summary>
	/// DoTween, provides pathing and many event triggers.
	/// </summary> 
	void DoTweenTest()
	{	
		// Move object along a path and rotate along it.
		rb.DOPath(pathPoints, pathDuration, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D, resolution: 5, gizmoColor: Color.cyan).SetLookAt(0.001f).SetLoops(-1).SetEase(DG.Tweening.Ease.Linear);
	}
}
