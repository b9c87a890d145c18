/*
 * Spawns spawnCount objects along the controlPath spline, taking the first from common and the
 * rest from vaunut. Start calls Populate, which starts the MakeTrain coroutine. Each step places
 * an object one car length further back, faces it along the path, and passes the path to its
 * TrainPathAgent through SetupPath. With useDoTween, the spawns are spaced in time instead.
 */
using UnityEngine;
using System.Collections;

// Luo polulle määritellyn määrän objekteja
// ja N kertaa valitsee niille yhden prefabin X määristä.
// Agentit (TrainPathAgent.cs) hoitavat liikkeen ja rotaation.

public class PathCtrl : MonoBehaviour 
{
	public GameObject[] common;
	public GameObject[] vaunut;

	private RaycastHit hit;
	private Vector3 floorPosition;

	public Transform[] controlPath;
	private Vector3 coordinateOnPath;
	private Vector3 currentPositionOnPath;

	public int spawnCount = 5;
	private float etaisyysProsenttina;
	
	public bool useDoTween;

	private float lookAheadAmount = 0.01f;
	private float alkuProsentti = 0.2f;
	private float junaVaununPituus = 26f;
	private float junaVaununPituusProsenttina = 0.1f;

	private float pathLength = 10f;
	private float currentAgentPercentualPosition = 0.5f;
	private float pathDuration = 110f;
	private float pathSpeed = 18f;

	void OnDrawGizmos()
	{
		iTween.DrawPath (controlPath, Color.yellow);
	}

	void Start()
	{
		if (common.Length < 1) 
		{
			MyDebug.Log("no prefabs set");
			// Destroy(this) removes only this component, and return skips Populate.
			Destroy (this);
			return;
		}

		float ph = iTween.PathLength(controlPath);
		float laskettu = ph / spawnCount;
		
		Populate();
	}

	void Populate()
	{
		pathLength = iTween.PathLength(controlPath);
		// Car length as a fraction of the path; for a 260-unit path, 26 / 260 = 0.1.
		junaVaununPituusProsenttina = junaVaununPituus/pathLength;

		StartCoroutine(MakeTrain());
	}

	IEnumerator MakeTrain()
	{
		for (int i = 0; i < spawnCount; i++)
		{
			GameObject agentInstance;

			if (i < 1)
			{
				agentInstance = Instantiate(common[Random.Range(0, common.Length)]);
			}
			else
			{
				agentInstance = Instantiate(vaunut[Random.Range(0, vaunut.Length)]);
			}

			etaisyysProsenttina = junaVaununPituusProsenttina * i;
			float mitta = pathLength * etaisyysProsenttina;

			// Each car sits i car fractions behind the 0.2 start; at 0.1 per car, index 2 lands at
			// 0 and later indices are clamped to 0 below.
			currentAgentPercentualPosition = alkuProsentti - etaisyysProsenttina;

			if  ( currentAgentPercentualPosition < 0)
			{
				currentAgentPercentualPosition = 0;
			}

			currentPositionOnPath = iTween.PointOnPath(controlPath, currentAgentPercentualPosition);
			agentInstance.transform.position = currentPositionOnPath;
			
			// Get a position slightly ahead of the agent
			Vector3 lookTarget = iTween.PointOnPath(controlPath, currentAgentPercentualPosition + lookAheadAmount);

			Vector3 relativePos = lookTarget - currentPositionOnPath;

			// the second argument, upwards, defaults to Vector3.up
			Quaternion rotation = Quaternion.LookRotation(relativePos);
			agentInstance.transform.rotation = rotation;

			if (useDoTween)
			{
				// Duration comes from the fixed speed, e.g. 260 / 18 ≈ 14.4 s per lap; otherwise
				// the 110 s default stays.
				pathDuration = pathLength/pathSpeed;
			}
			
			float trainActualSpeed = pathLength / pathDuration;
			float junanOdotus = 0;
			
			if (useDoTween)
			{
				// Wait as long as one car length takes at that speed, 26 / 18 ≈ 1.44 s, so the
				// next car starts a length behind; without DoTween the wait is 0.
				junanOdotus = junaVaununPituus/trainActualSpeed;
			}

			TrainPathAgent pAgent = agentInstance.GetComponent<TrainPathAgent>();
			pAgent.SetupPath(i, controlPath, pathDuration, pathLength, currentAgentPercentualPosition, etaisyysProsenttina, useDoTween);
	
			if (i < 1)
			{
				agentInstance.gameObject.name = "veturi_";
			}
			else
			{
				agentInstance.gameObject.name = "vaunu_" + i;
			}

			yield return new WaitForSeconds(junanOdotus);
		}
	}
}
