/*
 * Moves an object back and forth along each axis whose xSiirtyma, ySiirtyma or zSiirtyma offset is
 * nonzero. Start records the local start position that Update relies on. Each frame, Update blends
 * between that start and start plus offset, using a cosine weight driven by real time.
 */
using UnityEngine;

[System.Serializable]
public partial class PlatformMoverV3 : MonoBehaviour {
    public float xSiirtyma;
    public float ySiirtyma;
    public float zSiirtyma;
    public float xNopeus;
    public float yNopeus;
    public float zNopeus;
    private float startX;
    private float startY;
    private float startZ;
    private float xWeight;
    private float yWeight;
    private float zWeight;

    public PlatformMoverV3() {
	xNopeus = 0.1F;
	yNopeus = 0.1F;
	zNopeus = 0.1F;
    }

    public virtual void Start() {
	startX = transform.localPosition.x;
	startY = transform.localPosition.y;
	startZ = transform.localPosition.z;
    }

    public virtual void Update() {
	if(xSiirtyma != 0)
	    xWeight = (Mathf.Cos(Time.realtimeSinceStartup * xNopeus * 2 * Mathf.PI) * 0.5F + 0.5F);
	if(ySiirtyma != 0)
	    yWeight = (Mathf.Cos(Time.realtimeSinceStartup * yNopeus * 2 * Mathf.PI) * 0.5F + 0.5F);
	if(zSiirtyma != 0)
	    zWeight = (Mathf.Cos(Time.realtimeSinceStartup * zNopeus * 2 * Mathf.PI) * 0.5F + 0.5F);
	if(xSiirtyma != 0) {
	    // With start 2, offset 4 and weight 0.25, this gives 6 × 0.25 + 2 × 0.75 = 3.
	    float newX = (startX + xSiirtyma) * xWeight + startX * (1 - xWeight);
	    Vector3 pos = transform.localPosition;
	    pos.x = newX;
	    transform.localPosition = pos;
	}
	if(ySiirtyma != 0) {
	    float newY = (startY + ySiirtyma) * yWeight + startY * (1 - yWeight);
	    Vector3 pos = transform.localPosition;
	    pos.y = newY;
	    transform.localPosition = pos;
	}
	if(zSiirtyma != 0) {
	    float newZ = (startZ + zSiirtyma) * zWeight + startZ * (1 - zWeight);
	    Vector3 pos = transform.localPosition;
	    pos.z = newZ;
	    transform.localPosition = pos;
	}
    }
}
