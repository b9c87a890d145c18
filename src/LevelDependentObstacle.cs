/*
 * Switches an obstacle's collider, renderer and carving NavMesh obstacle together once a game
 * condition is met, then removes its own script. With remove set, the obstacle starts active and
 * disappears, with an optional explosion; otherwise it starts hidden and appears. From one second
 * after Start the condition is checked once a second. The bag flag takes priority over
 * dependsOnWave, which takes priority over the multiplier check.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(NavMeshObstacle))]
public class LevelDependentObstacle : MonoBehaviour
{
	public int debugTempCWave;
	public float debugTempMultiplier;
	public bool dependsOnWave = true;
	public int minimumLevel = 2;
	public bool allBagsCollected;
	public bool remove;
	public GameObject exploPrefab;
	private Collider colli;
	private Renderer rendi;
	private NavMeshObstacle navObstacle;

	// Use this for initialization
	void Start () {
		if (GetComponent<Collider> () != null) {
			colli = GetComponent<Collider> ();
		}
		if (GetComponent<Renderer> () != null) {
			rendi = GetComponent<Renderer> ();
		}
		if (GetComponent<NavMeshObstacle> () != null) {
			navObstacle = GetComponent<NavMeshObstacle> ();
			navObstacle.carving = true;
		}
			
		if (!remove) {
			Disable ();
		} else {
			Enable ();
		}

		InvokeRepeating ("MyUpdate", 1, 1);
	}

	void MyUpdate(){

		debugTempCWave = GameManager.Instance.getCurrentWave();
		debugTempMultiplier = GameManager.Instance.getMultiplier();
		if (allBagsCollected) {
			if (GameManager.Instance.AllBagsCollected ()) {
				if (remove) {
					Disable ();
				} else {
					Enable ();
				}
				Destroy ();
			}
		} else if (dependsOnWave) {
			// Needs the wave after minimumLevel: with the default of 2 the switch happens at wave
			// 3.
			if (GameManager.Instance.getCurrentWave () >= minimumLevel+1) {
				if (remove) {
					Disable ();
				} else {
					Enable ();
				}
				Destroy ();
			}
		} else {
			// Unlike the wave check, this compares against minimumLevel itself, so with the
			// default it triggers at a multiplier of 2.
			if (GameManager.Instance.getMultiplier () >= minimumLevel) {
				if (remove) {
					Disable ();
				} else {
					Enable ();
				}
				Destroy ();
			}
		}
	}

	void Disable(){
		// Only a removal explodes; an obstacle that appears later is hidden at start without one.
		if (exploPrefab && remove) {
			Instantiate (exploPrefab, transform.position, Quaternion.identity);
		}
		if (colli) {
			colli.enabled = false;
		}
		if (rendi) {
			rendi.enabled = false;
		}
		if (navObstacle) {
			navObstacle.enabled = false;
		}
	}
	void Enable(){
		if (colli) {
			colli.enabled = true;
		}
		if (rendi) {
			rendi.enabled = true;
		}
		if (navObstacle) {
			navObstacle.enabled = true;
		}
	}
	void Destroy(){
		// Stops the MyUpdate polling before the component goes, leaving the object in whatever
		// state it was last switched to.
		CancelInvoke ();
		Destroy (this); // destroy this script after no longer needed
	}
}
