/*
 * Keeps an arrow and a distance label, spawned from two prefabs, floating a fixed distance from
 * this object toward a target picked by GameManager's compass mode. In mode 1 the target is the
 * closest in-use robbery spot until the player car is populated, then the heist goal, and CheckMap
 * switches it to the closest exit once all bags are collected; mode 2 picks the closest exit.
 * CheckMap re-picks about once a second and publishes the target's name to
 * GameManager.currentClosest, FixedUpdate eases the arrow toward its spot, and Update aims it or
 * hides everything, clearing autoToggleDone so the next active frame snaps it into place.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CompassTarget : MonoBehaviour
{
	/// <summary>
	/// Mirrors GameManager.isCompassActive(), refreshed by Update, CheckMap and UnPressed;
	/// FixedUpdate does nothing while it is false.
	/// </summary>
	private bool activated;

	private Camera kamera;

	/// <summary>
	/// What the arrow aims at, set only by the TargetIs methods; while it is null FixedUpdate skips
	/// placement and getCurrentGoal returns Vector3.zero.
	/// </summary>
	[SerializeField]
	private Transform currentTarget;

	/// <summary>
	/// Closest robbery spot from TargetIsMoney; Update also treats a set value as enough to keep
	/// the compass running before the player car is populated.
	/// </summary>
	public Transform moneyTarget;

	public GameObject obuKohteeseen;

	public GameObject tekstiKohteeseen;

	public GameObject pointMeTarget;

	public GameObject distTarget;

	private TextMesh distTargetText;

	private Vector3 suunta;

	private Vector3 indikaattorinPaikka;

	private Vector3 worldUp;

	/// <summary>
	/// World distance from this object to the arrow; textOffset puts the label that far behind the
	/// arrow along the arrow's forward axis.
	/// </summary>
	private float offset = 15f;

	private float textOffset = 5f;

	private float dist;

	private bool toggle = true;

	private string targetName = string.Empty;

	[SerializeField]
	private GameObject exitZone;

	private MyName exitZoneName;

	[SerializeField]
	private GameObject[] exits;

	/// <summary>
	/// Rich text colour tag swapped by the TargetIs methods and used when AutoToggle builds the
	/// distance text.
	/// </summary>
	private string prefix = "<color=#FFFFFFFF>";

	/// <summary>
	/// Limits AutoToggle's snap placement to once per activation; ShutDown clears it.
	/// </summary>
	private bool autoToggleDone;

	/// <summary>
	/// Set by AllBagsCollected and not cleared here, so from then on TargetIsMoney redirects to the
	/// exit.
	/// </summary>
	private bool allBagsCollected;

	/// <summary>
	/// The arrow and label are spawned without a parent in Awake, so they are destroyed here.
	/// </summary>
	private void OnDestroy()
	{
		if (pointMeTarget != null)
		{
			UnityEngine.Object.Destroy(pointMeTarget);
		}
		if (distTarget != null)
		{
			UnityEngine.Object.Destroy(distTarget);
		}
	}

	private void Awake()
	{
		// The copies have no parent, so they move in world space independently of this object.
		pointMeTarget = UnityEngine.Object.Instantiate(obuKohteeseen);
		distTarget = UnityEngine.Object.Instantiate(tekstiKohteeseen);
		distTargetText = distTarget.GetComponent<TextMesh>();
		distTargetText.text = string.Empty;
		pointMeTarget.SetActive(value: false);
		distTarget.SetActive(value: false);
		if (GameObject.FindGameObjectsWithTag("Exit") != null)
		{
			exits = GameObject.FindGameObjectsWithTag("Exit");
		}
		else
		{
			MyDebug.Log("<color=#FF2200FF>NO EXIT FOUND</color>");
		}
		// UnPressed reads GameManager.Instance without a null check, so the manager must exist by
		// the time this Awake runs.
		UnPressed();
	}

	public Vector3 getCurrentGoal()
	{
		// The zero vector is also returned when there is no target, so callers cannot tell "no
		// goal" from a goal at the origin.
		if (currentTarget)
		{
			return currentTarget.position;
		}
		return Vector3.zero;
	}

	private void Start()
	{
		if (!kamera)
		{
			kamera = Camera.main;
		}
		// Parks the arrow far below the scene until the first placement moves it.
		pointMeTarget.transform.position = Vector3.up * -10000f;
		// The scene object named ExitZone replaces the serialized value; TargetIsExit later
		// replaces it with the closest Exit-tagged object.
		exitZone = GameObject.Find("ExitZone");
		if (exitZone)
		{
			exitZoneName = exitZone.gameObject.GetComponent<MyName>();
			MyDebug.Log("Exit zone set to: " + exitZone.name);
		}
		AutoToggle();
		// First CheckMap after 1 s, then every 0.9 s.
		InvokeRepeating("CheckMap", 1f, 0.9f);
	}

	private GameObject FindClosest()
	{
		GameObject result = null;
		float closestDistance = float.PositiveInfinity;
		float distance = 0f;
		// Entry i of the robbery script list is paired with entry i of the robbery spot list, so
		// both lists must stay in the same order and length.
		for (int i = 0; i < GameManager.Instance.getRobberyScript().Count; i++)
		{
			if (GameManager.Instance.getRobberyScript()[i].inUse())
			{
				// Squared distances keep the same order as real ones: spots 3 and 4 units away
				// give 9 and 16, so the first wins. Returns null when no script is in use.
				distance = (GameManager.Instance.getRobberySpot()[i].transform.position - transform.position).sqrMagnitude;
				if (distance < closestDistance)
				{
					closestDistance = distance;
					result = GameManager.Instance.getRobberySpot()[i];
				}
			}
		}
		return result;
	}

	private GameObject FindClosestExit()
	{
		GameObject result = null;
		// This bound is compared with squared distances, so exits about 1000 units or more away
		// are never picked and the result stays null.
		float closestDistance = 999999f;
		float distance = 0f;
		for (int i = 0; i < exits.Length; i++)
		{
			distance = (exits[i].transform.position - transform.position).sqrMagnitude;
			if (distance < closestDistance)
			{
				closestDistance = distance;
				result = exits[i].gameObject;
			}
		}
		return result;
	}

	private void Update()
	{
		// Any of these conditions hides the arrow and label and skips aiming for this frame.
		if (GameManager.Instance == null || GameManager.Instance.isGameOver() || (!GameManager.Instance.playerCarPopulated && !moneyTarget) || GameManager.Instance.TimerWorking() || GameManager.Instance.getPauseStatus())
		{
			ShutDown();
			return;
		}
		activated = GameManager.Instance.isCompassActive();
		AutoToggle();
		Rotate();
	}

	private void ShutDown()
	{
		pointMeTarget.SetActive(value: false);
		distTarget.SetActive(value: false);
		autoToggleDone = false;
	}

	private void UnPressed()
	{
		activated = GameManager.Instance.isCompassActive();
		pointMeTarget.SetActive(activated);
		distTarget.SetActive(activated);
		pointMeTarget.transform.position = Vector3.up * -10000f;
		distTarget.transform.position = pointMeTarget.transform.position - pointMeTarget.transform.forward * textOffset;
		distTargetText.text = string.Empty;
	}

	private void AutoToggle()
	{
		if (GameManager.Instance == null)
		{
			return;
		}
		if (!autoToggleDone)
		{
			autoToggleDone = true;
			if (GameManager.Instance.getCompassDir() == 1)
			{
				if (!GameManager.Instance.playerCarPopulated)
				{
					TargetIsMoney();
				}
				else
				{
					TargetIsGoal();
				}
			}
			else if (GameManager.Instance.getCompassDir() == 2)
			{
				TargetIsExit();
			}
			if (currentTarget)
			{
				// With no target, suunta keeps its previous value and the arrow is placed from
				// that old direction.
				suunta = currentTarget.position - transform.position;
			}
			// A target 40.7 units away gives dist 40, and the arrow lands 15 units from this
			// object toward it.
			dist = Mathf.Floor(suunta.magnitude);
			suunta = suunta.normalized * offset;
			indikaattorinPaikka = transform.position + suunta;
			pointMeTarget.transform.position = indikaattorinPaikka;
			distTarget.transform.position = pointMeTarget.transform.position - pointMeTarget.transform.forward * textOffset;
			distTargetText.text = string.Empty + prefix + dist + "m</color>";
			pointMeTarget.SetActive(activated);
			distTarget.SetActive(activated);
			distTargetText.text = string.Empty;
			pointMeTarget.transform.position = indikaattorinPaikka;
			distTarget.transform.position = pointMeTarget.transform.position - pointMeTarget.transform.forward * textOffset;
			// Using the direction from the arrow to the camera as its up vector keeps the arrow's
			// top turned toward the camera as it points at the target.
			worldUp = kamera.transform.position - pointMeTarget.transform.position;
			pointMeTarget.transform.LookAt(currentTarget, worldUp);
		}
	}

	private void Rotate()
	{
		if (kamera && pointMeTarget)
		{
			worldUp = kamera.transform.position - pointMeTarget.transform.position;
			pointMeTarget.transform.LookAt(currentTarget, worldUp);
		}
	}

	private void AllBagsCollected()
	{
		allBagsCollected = true;
		MyDebug.Log("all bags collected");
		// With no exit zone there is nothing to point at after the bags, so the arrow and label
		// are hidden.
		if (exitZone == null)
		{
			MyDebug.Log("<color=#FF2200FF>NO EXIT FOUND</color>");
			pointMeTarget.SetActive(value: false);
			distTarget.SetActive(value: false);
		}
	}

	private void TargetIsMoney()
	{
		if (GameManager.Instance == null)
		{
			return;
		}
		prefix = "<color=#F2093EFF>";
		if (allBagsCollected)
		{
			TargetIsExit();
			return;
		}
		// When no spot is in use, moneyTarget keeps the spot chosen earlier.
		GameObject closestSpot = FindClosest();
		if (closestSpot != null)
		{
			moneyTarget = closestSpot.transform;
		}
		// While the timer runs, the target becomes null and FixedUpdate stops moving the arrow.
		if (GameManager.Instance.TimerWorking())
		{
			moneyTarget = null;
		}
		currentTarget = moneyTarget;
	}

	private void TargetIsGoal()
	{
		if (GameManager.Instance == null)
		{
			return;
		}
		prefix = "<color=#35A4C9FF>";
		// When heistGoal is null, the previous target is kept.
		if (GameManager.Instance.heistGoal != null)
		{
			currentTarget = GameManager.Instance.heistGoal.transform;
		}
		else
		{
			MyDebug.Log("<color=#FF2200FF>compass goal missing</color>");
		}
	}

	private void TargetIsExit()
	{
		if (GameManager.Instance == null)
		{
			return;
		}
		prefix = "<color=#35A4C9FF>";
		// With no Exit-tagged object in range, exitZone keeps its earlier value, such as the
		// ExitZone found in Start.
		if (FindClosestExit() != null)
		{
			exitZone = FindClosestExit();
			exitZoneName = exitZone.GetComponent<MyName>();
		}
		if (!exitZone)
		{
			MyDebug.Log("<color=#FF2200FF>Warning: NO EXIT FOUND</color>");
		}
		else
		{
			currentTarget = exitZone.transform;
		}
	}

	private void CheckMap()
	{
		if (!(GameManager.Instance == null))
		{
			activated = GameManager.Instance.isCompassActive();
			if (!activated)
			{
				return;
			}
			// In each branch the target's MyName, when present, becomes
			// GameManager.currentClosest; otherwise an empty string is published.
			if (GameManager.Instance.getCompassDir() == 1)
			{
				if (GameManager.Instance.AllBagsCollected())
				{
					AllBagsCollected();
					TargetIsExit();
					if (exitZone && exitZoneName)
					{
						GameManager.Instance.currentClosest = exitZoneName.getMyName();
					}
					else
					{
						GameManager.Instance.currentClosest = string.Empty;
					}
				}
				else
				{
					if (!GameManager.Instance.playerCarPopulated)
					{
						TargetIsMoney();
					}
					else
					{
						TargetIsGoal();
					}
					if (currentTarget && currentTarget.GetComponent<MyName>())
					{
						GameManager.Instance.currentClosest = currentTarget.GetComponent<MyName>().getMyName();
					}
					else
					{
						GameManager.Instance.currentClosest = string.Empty;
					}
				}
			}
			else if (GameManager.Instance.getCompassDir() == 2)
			{
				TargetIsExit();
				if (exitZone && exitZoneName)
				{
					GameManager.Instance.currentClosest = exitZoneName.getMyName();
				}
				else
				{
					GameManager.Instance.currentClosest = string.Empty;
				}
			}
		}
	}

	private void FixedUpdate()
	{
		if (GameManager.Instance == null)
		{
			return;
		}
		if (!activated)
		{
			return;
		}
		if (currentTarget != null)
		{
			suunta = currentTarget.position - transform.position;
		}
		else
		{
			return;
		}
		dist = Mathf.Floor(suunta.magnitude);
		suunta = suunta.normalized * offset;
		indikaattorinPaikka = transform.position + suunta;
		// Eases rather than jumps: with a 0.02 s step the factor is 0.2, so the arrow covers a
		// fifth of the remaining gap per step.
		pointMeTarget.transform.position = Vector3.Lerp(pointMeTarget.transform.position, indikaattorinPaikka, Time.deltaTime * 10f);
		distTarget.transform.position = pointMeTarget.transform.position - pointMeTarget.transform.forward * textOffset;
		if (GameManager.Instance != null)
		{
			targetName = GameManager.Instance.getTargetPlaceNameClean();
		}
		// Shows the target place name and floored distance on two lines, such as a name followed
		// by "40m".
		distTargetText.text = targetName + "\n" + dist + "m";
	}
}
