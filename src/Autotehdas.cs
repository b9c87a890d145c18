/*
 * Builds a test car from a selectable body and four physics wheels, driven by keyboard and mouse
 * input read in Update. Until Return is pressed, the number keys swap the active body and move the
 * suspension marker points, and the arrow keys change wheelbase and wheelAxis. Q and E change
 * chosenWheelMesh. Return runs CreateWheels once: it makes the wheel colliders and their visual
 * meshes, adds a Rigidbody and a capsule collider, then calls UpdateWheels. The wheelsCreated flag
 * gates steering, braking, jumping, line drawing and wheel updates. After that, UpdateWheels
 * rebuilds the wheel layout from the shared size fields whenever they change.
 */
using UnityEngine;

public class Autotehdas : MonoBehaviour {
	/// <summary>
	/// Car bodies; ShowCarVisual keeps exactly one of them active.
	/// </summary>
	public GameObject[] carObjects;

	public Transform cameraRoot;
	public Transform camera;

	public Transform car;
	/// <summary>
	/// Indexed like wheelNames (0 front-left, 1 front-right, 2 rear-left, 3 rear-right);
	/// UpdateCarMeasurements places these points and DrawLines reads them.
	/// </summary>
	public Transform[] lowerAxisPoints;
	public Transform[] upperAxisPoints;
	/// <summary>
	/// One renderer per wheel, each drawn with four points by DrawLines.
	/// </summary>
	public LineRenderer[] lineRenderer;
	private Transform carWheelsParent;

	public Mesh[] wheelMesh;
	public Material wheelMaterial;

	private Rigidbody rb;
	private CapsuleCollider carCollider;

	/// <summary>
	/// Index into wheelMesh; NextWheel and PreviousWheel wrap it so it stays within the array.
	/// </summary>
	public int chosenWheelMesh;
	private bool wheelsCreated;
	/// <summary>
	/// Cleared at the start of every Update and set while an arrow key resizes the car, so
	/// ApplyLocalPositionToVisuals pins the wheel visuals in that same frame.
	/// </summary>
	private bool isMoving;
	private int currentCarObject;
	private float steering;

	//uusien autojen mitat
	private float[] carAxisWidth = new float[] { 1.44f, 1.2f, 1.8f };
	/// <summary>
	/// Parallel to carAxisWidth and indexed by currentCarObject; carAxisWidth also serves as the
	/// lower clamp for wheelAxis.
	/// </summary>
	private float[] carWheelbaseLength = new float[] { 3.0f, 2.4f, 3.7f };

	private float cameraDistance = 7.0f;
	private float cameraHeight = 1.75f;

	/// <summary>
	/// This order fixes the wheel index convention used by every four-element array here; indices 0
	/// and 1 are the front wheels that Steer turns.
	/// </summary>
	private string[] wheelNames = new string[] {
		"frontLeft_", "frontRight_",
		"rearLeft_", "rearRight_"
	};

	private Vector3[] wheelPos = new Vector3[4]; // sallitut paikat fysiikka-autoa varten
	private GameObject[] myWheel = new GameObject[4]; // nämä ovat fysiikkarenkaita
	private WheelCollider[] myWheelCollider = new WheelCollider[4];// myös fysiikka-auto
	private GameObject[] myWheelVisual = new GameObject[4]; // visuaalinen malli

	/// <summary>
	/// Never reassigned, so every wheel position is built around the world origin.
	/// </summary>
	Vector3 carPos = Vector3.zero;

	private float suspensionSpring = 65000;
	private float suspensionDamper = 3500;
	public int jumpForce = 15;
	private float rollForce = 0.5f;

	private float wheelHeight = 0.4f;
	/// <summary>
	/// wheelbase is the front-to-back wheel distance and wheelAxis the left-to-right distance; both
	/// are halved to get each wheel's offset from the centre.
	/// </summary>
	private float wheelbase = 3f;
	private float wheelAxis = 2f;

	private float colLength = 5;
	private float colRadius = 0.7f;

	private int maxSteeringAngle = 30;
	private float adjustSpeed = 3f;

	/// <summary>
	/// The wheels parent is made a child of car so the wheel colliders move with the body and its
	/// Rigidbody; CreateWheels relies on this object already existing.
	/// </summary>
	private void Start() {
		ShowCarVisual(currentCarObject);
		carWheelsParent = new GameObject("wheels").transform;
		carWheelsParent.position = car.position;
		carWheelsParent.parent = car;
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.Return)) {
			CreateWheels();
		}

		// isMoving is reset before the resize methods run, so it is true only in frames where an
		// arrow key is held.
		isMoving = false;
		UpdateWheelbase();
		UpdateWheelAxis();

		if (Input.GetKeyDown(KeyCode.Q)) {
			PreviousWheel();
		}

		if (Input.GetKeyDown(KeyCode.E)) {
			NextWheel();
		}

		//sisältö
		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			SelectCar(0);
		}
		if (Input.GetKeyDown(KeyCode.Alpha2)) {
			SelectCar(1);
		}
		if (Input.GetKeyDown(KeyCode.Alpha3)) {
			SelectCar(2);
		}
		if (Input.GetKeyDown(KeyCode.Alpha4)) {
			SelectCar(3);
		}
		if (Input.GetKeyDown(KeyCode.Alpha5)) {
			SelectCar(4);
		}
		if (Input.GetKeyDown(KeyCode.Alpha6)) {
			SelectCar(5);
		}
		if (Input.GetKeyDown(KeyCode.Alpha7)) {
			SelectCar(6);
		}
		if (Input.GetKeyDown(KeyCode.Alpha8)) {
			SelectCar(7);
		}
		if (Input.GetKeyDown(KeyCode.Alpha9)) {
			SelectCar(8);
		}
		if (Input.GetKeyDown(KeyCode.Alpha0)) {
			SelectCar(9);
		}

		if (Input.GetKeyDown(KeyCode.Space)) {
			Jump();
		}

		// Before CreateWheels the collider entries are null, and ApplyLocalPositionToVisuals
		// returns early for them.
		for (int i = 0; i < 4; i++) {
			ApplyLocalPositionToVisuals(myWheelCollider[i]);
		}

		Steer();
		Brake();
		DrawLines();

		RotateCamera();
	}

	private void RotateCamera() {
		// Left button turns the camera root one way and right button the other, at 120 degrees per
		// second; left wins if both are held.
		if (Input.GetMouseButton(0)) {
			cameraRoot.Rotate(Vector3.up * Time.deltaTime * 120f);
		}
		else
		if (Input.GetMouseButton(1)) {
			cameraRoot.Rotate(-Vector3.up * Time.deltaTime * 120f);
		}
	}

	private void DrawLines() {
		if (!wheelsCreated) { return; }
		for (int i = 0; i < 4; i++) {
			// The line runs from 0.075 above the wheel centre to the upper point, then the lower
			// point, then to 0.075 below the wheel centre (0.15 below the first point).
			lineRenderer[i].SetPosition(0, myWheelVisual[i].transform.position + (Vector3.up * 0.075f));
			lineRenderer[i].SetPosition(1, upperAxisPoints[i].position);
			lineRenderer[i].SetPosition(2, lowerAxisPoints[i].position);
			lineRenderer[i].SetPosition(3, lineRenderer[i].GetPosition(0) - (Vector3.up * 0.15f));
		}
	}

	private void Drive() {
		if (!wheelsCreated) { return; }
		foreach (WheelCollider col in myWheelCollider) {
			col.motorTorque = 50f;
		}
	}

	private void Steer() {
		if (!wheelsCreated) { return; }
		// A takes priority over D; with neither held, the target angle is 0 and the wheels drift
		// back to straight.
		int steerDirection = 0;
		if (Input.GetKey(KeyCode.A)) {
			steerDirection = -1;
		}
		else
		if (Input.GetKey(KeyCode.D)) {
			steerDirection = 1;
		}

		float steeringAngle = (maxSteeringAngle * steerDirection);
		// Eases toward the target by deltaTime*10 each frame; at 60 fps the factor is about 0.167,
		// so from 0 toward 30 the first frame gives about 5 degrees.
		steering = Mathf.Lerp(steering, steeringAngle, Time.deltaTime * 10f);
		myWheelCollider[0].steerAngle = steering;
		myWheelCollider[1].steerAngle = steering;
	}

	private void Brake() {
		if (!wheelsCreated) { return; }
		if (Input.GetKey(KeyCode.F)) {
			foreach (WheelCollider col in myWheelCollider) {
				// While F is held, every wheel gets an unlimited brake torque.
				col.brakeTorque = Mathf.Infinity;
			}
		}
	}

	private void Jump() {
		if (!wheelsCreated) { return; }
		// An upward impulse plus a random roll: the torque axis is forward tilted by up to 0.5
		// toward right, scaled by a random value in [-rollForce, rollForce].
		rb.AddForce(Vector3.up * this.jumpForce, ForceMode.Impulse);
		float rollDirection = UnityEngine.Random.Range(-rollForce, rollForce);
		Vector3 rollVec = Vector3.forward + (UnityEngine.Random.value * Vector3.right * 0.5f);
		rb.AddTorque(rollVec * rollDirection, ForceMode.Impulse);
	}

	private void CreateWheels() {
		// Runs only once; later sizing changes go through UpdateWheels instead.
		if (wheelsCreated) { return; }
		wheelsCreated = true;
		// The mesh's half-height is used as the wheel radius, e.g. a mesh 0.8 tall gives 0.4.
		wheelHeight = wheelMesh[chosenWheelMesh].bounds.extents.y;
		wheelPos[0] = carPos - (Vector3.right * wheelAxis / 2f) + (Vector3.forward * wheelbase / 2f) + (Vector3.up * wheelHeight);
		wheelPos[1] = carPos + (Vector3.right * wheelAxis / 2f) + (Vector3.forward * wheelbase / 2f) + (Vector3.up * wheelHeight);
		wheelPos[2] = carPos - (Vector3.right * wheelAxis / 2f) - (Vector3.forward * wheelbase / 2f) + (Vector3.up * wheelHeight);
		wheelPos[3] = carPos + (Vector3.right * wheelAxis / 2f) - (Vector3.forward * wheelbase / 2f) + (Vector3.up * wheelHeight);
		for (int w = 0; w < 4; w++) {
			myWheel[w] = new GameObject(wheelNames[w] + "collider");
			myWheel[w].transform.parent = carWheelsParent;
			myWheelVisual[w] = new GameObject(wheelNames[w] + "visual");
			// The visual is the only child of each collider object, which
			// ApplyLocalPositionToVisuals depends on when it reads GetChild(0).
			myWheelVisual[w].transform.parent = myWheel[w].transform;
			if (myWheelVisual[w].GetComponent<MeshRenderer>() == null) {
				myWheelVisual[w].AddComponent<MeshRenderer>();
			}

			if (myWheelVisual[w].GetComponent<MeshFilter>() == null) {
				myWheelVisual[w].AddComponent<MeshFilter>();
			}

			if (myWheel[w].GetComponent<WheelCollider>() == null) {
				myWheel[w].AddComponent<WheelCollider>();
			}

			myWheelCollider[w] = myWheel[w].GetComponent<WheelCollider>();
		}

		for (int w = 0; w < 4; w++) {
			myWheelVisual[w].GetComponent<MeshRenderer>().material = wheelMaterial;
			myWheelVisual[w].GetComponent<MeshFilter>().mesh = wheelMesh[chosenWheelMesh];
			myWheelCollider[w].radius = wheelHeight;

			// JointSpring is a struct, so it is copied, edited and assigned back for the change to
			// reach the collider.
			JointSpring spring = myWheelCollider[w].suspensionSpring;
			spring.spring = suspensionSpring;
			spring.damper = suspensionDamper;
			myWheelCollider[w].suspensionSpring = spring;
		}

		// The Rigidbody goes on car, which is the ancestor of every wheel collider through
		// carWheelsParent; the centre of mass is placed 1 unit below the car origin.
		rb = car.gameObject.AddComponent<Rigidbody>();
		rb.mass = 999.0f;
		rb.centerOfMass = new Vector3(0, -1f, 0);

		UpdateCarCollider();
		UpdateWheels();
	}

	private void UpdateCarCollider() {
		// Reuses an existing capsule if there is one, so repeated calls don't stack colliders.
		carCollider = car.gameObject.GetComponent<CapsuleCollider>();
		if (carCollider == null) {
			carCollider = car.gameObject.AddComponent<CapsuleCollider>();
		}

		// Direction 2 lays the capsule along Z; raising the centre by the radius puts the bottom
		// of the capsule at the car origin.
		carCollider.center = Vector3.up * colRadius;
		carCollider.direction = 2;
		carCollider.height = colLength;
		carCollider.radius = colRadius;
	}

	/// <summary>
	/// Places the marker points at the four corners, with the upper set 0.362 above the lower; e.g.
	/// body 0 (1.44, 3.0) puts front-left at x -0.72, z 1.5.
	/// </summary>
	private void UpdateCarMeasurements(float currentWheelAxis, float currentWheelbase) {
		upperAxisPoints[0].transform.localPosition = new Vector3((-currentWheelAxis / 2f), 0.362f, (currentWheelbase / 2f));
		upperAxisPoints[1].transform.localPosition = new Vector3((currentWheelAxis / 2f), 0.362f, (currentWheelbase / 2f));
		upperAxisPoints[2].transform.localPosition = new Vector3((-currentWheelAxis / 2f), 0.362f, (-currentWheelbase / 2f));
		upperAxisPoints[3].transform.localPosition = new Vector3((currentWheelAxis / 2f), 0.362f, (-currentWheelbase / 2f));

		lowerAxisPoints[0].transform.localPosition = new Vector3((-currentWheelAxis / 2f), 0f, (currentWheelbase / 2f));
		lowerAxisPoints[1].transform.localPosition = new Vector3((currentWheelAxis / 2f), 0f, (currentWheelbase / 2f));
		lowerAxisPoints[2].transform.localPosition = new Vector3((-currentWheelAxis / 2f), 0f, (-currentWheelbase / 2f));
		lowerAxisPoints[3].transform.localPosition = new Vector3((currentWheelAxis / 2f), 0f, (-currentWheelbase / 2f));
	}

	private void UpdateWheelbase() {
		if (Input.GetKey(KeyCode.RightArrow)) {
			isMoving = true;
			// Changes at adjustSpeed units per second and is clamped to 1–5; at 60 fps a frame
			// adds 0.05, so 3.0 becomes 3.05.
			wheelbase += Time.deltaTime * adjustSpeed;
			wheelbase = Mathf.Clamp(wheelbase, 1f, 5f);
			UpdateWheels();
		}
		else
		if (Input.GetKey(KeyCode.LeftArrow)) {
			isMoving = true;
			wheelbase -= Time.deltaTime * adjustSpeed;
			wheelbase = Mathf.Clamp(wheelbase, 1f, 5f);
			UpdateWheels();
		}
	}

	private void UpdateWheelAxis() {
		if (Input.GetKey(KeyCode.UpArrow)) {
			isMoving = true;
			// Up narrows and Down widens; the lower bound is the selected body's width, e.g. body
			// 1 stops at 1.2 and the upper bound is 4.
			wheelAxis -= Time.deltaTime * adjustSpeed;
			wheelAxis = Mathf.Clamp(wheelAxis, carAxisWidth[currentCarObject], 4f);
			UpdateWheels();
		}
		else
		if (Input.GetKey(KeyCode.DownArrow)) {
			isMoving = true;
			wheelAxis += Time.deltaTime * adjustSpeed;
			wheelAxis = Mathf.Clamp(wheelAxis, carAxisWidth[currentCarObject], 4f);
			UpdateWheels();
		}
	}

	private void NextWheel() {
		chosenWheelMesh++;
		// Wraps from the last mesh to 0; the index still changes before wheels exist, so
		// CreateWheels picks up the choice.
		if (chosenWheelMesh >= wheelMesh.Length) {
			chosenWheelMesh = 0;
		}

		chosenWheelMesh = Mathf.Clamp(chosenWheelMesh, 0, wheelMesh.Length - 1);
		UpdateWheels();
	}

	private void PreviousWheel() {
		chosenWheelMesh--;
		if (chosenWheelMesh < 0) {
			chosenWheelMesh = wheelMesh.Length - 1;
		}

		chosenWheelMesh = Mathf.Clamp(chosenWheelMesh, 0, wheelMesh.Length - 1);
		UpdateWheels();
	}

	/// <summary>
	/// Does nothing until CreateWheels has run; after that, every size or mesh change comes through
	/// here.
	/// </summary>
	private void UpdateWheels() {
		if (!wheelsCreated) { return; }
		wheelHeight = wheelMesh[chosenWheelMesh].bounds.extents.y;
		// Resets the body upright at wheel-radius height above the origin, so the rebuilt wheels
		// start from a known pose.
		car.position = Vector3.up * wheelHeight;
		car.rotation = Quaternion.identity;
		// Wheel colliders sit at twice the radius; with radius 0.4 the car is at y 0.4, the wheels
		// at y 0.8, and suspensionDistance is 0.68.
		wheelPos[0] = carPos - (Vector3.right * wheelAxis / 2f) + (Vector3.forward * wheelbase / 2f) + (Vector3.up * (wheelHeight * 2));
		wheelPos[1] = carPos + (Vector3.right * wheelAxis / 2f) + (Vector3.forward * wheelbase / 2f) + (Vector3.up * (wheelHeight * 2));
		wheelPos[2] = carPos - (Vector3.right * wheelAxis / 2f) - (Vector3.forward * wheelbase / 2f) + (Vector3.up * (wheelHeight * 2));
		wheelPos[3] = carPos + (Vector3.right * wheelAxis / 2f) - (Vector3.forward * wheelbase / 2f) + (Vector3.up * (wheelHeight * 2));
		for (int i = 0; i < 4; i++) {
			myWheel[i].transform.position = wheelPos[i];
			myWheelVisual[i].GetComponent<MeshFilter>().mesh = wheelMesh[chosenWheelMesh];
			myWheelCollider[i].radius = wheelHeight;
			myWheelCollider[i].suspensionDistance = wheelHeight * 1.7f;
			ApplyLocalPositionToVisuals(myWheelCollider[i]);
		}
	}

	private void SelectCar(int selection) {
		// Only a car with measurements (carAxisWidth, carWheelbaseLength) can be chosen.
		if (selection < 0 || selection >= carObjects.Length || selection >= carAxisWidth.Length) {
			return;
		}
		currentCarObject = selection;
		ShowCarVisual(currentCarObject);
	}

	private void NextCar() {
		currentCarObject++;
		ShowCarVisual(currentCarObject);
	}

	private void PreviousCar() {
		currentCarObject--;
		ShowCarVisual(currentCarObject);
	}

	private void ShowCarVisual(int valittu) {
		// Wraps one step out of range: one past the end goes to 0, and -1 goes to the last body.
		if (valittu >= carObjects.Length) {
			valittu = 0;
		}
		else
		if (valittu < 0) {
			valittu = carObjects.Length - 1;
		}

		currentCarObject = valittu;

		foreach (GameObject car in carObjects) {
			car.SetActive(false);
		}

		if (valittu >= 0 && valittu < carObjects.Length) {
			carObjects[valittu].SetActive(true);
		}

		// Moves the marker points to the chosen body's width and wheelbase.
		UpdateCarMeasurements(carAxisWidth[valittu], carWheelbaseLength[valittu]);
	}

	private void ApplyLocalPositionToVisuals(WheelCollider collider) {
		if (!wheelsCreated || collider == null) { return; }
		if (collider.transform.childCount == 0) {
			return;
		}

		Transform visualWheel = collider.transform.GetChild(0);

		Vector3 position;
		Quaternion rotation;
		// GetWorldPose returns the wheel centre after suspension travel and the wheel's spin and
		// steer rotation.
		collider.GetWorldPose(out position, out rotation);

		if (isMoving) {
			// While the car is being resized, the visual is held at wheel-radius height instead of
			// following the suspension.
			position.y = wheelHeight;
		}

		visualWheel.transform.position = position;
		visualWheel.transform.rotation = rotation;
	}
}
