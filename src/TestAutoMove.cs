/*
 * Test behaviour that sets the first child TrailRenderer's sorting order to 15, then moves the
 * object each frame by a fixed (movHor, moveVec) step. The step is not scaled by frame time, and x
 * wraps to 0 once it reaches endX.
 */
using UnityEngine;

public class TestAutoMove : MonoBehaviour {
    public float moveVec = 0;
    public float movHor = 0.1f;
    public float endX = 10;

    // Use this for initialization
    void Start () {
        var trail = this.GetComponentInChildren<TrailRenderer>();
        trail.sortingOrder = 15;
    }
	
	// Update is called once per frame
	void Update () {
        var pos = this.transform.localPosition;
        pos += new Vector3(movHor, moveVec, 0);
        // Only x wraps; y keeps drifting by moveVec each frame.
        if (pos.x >= endX)
            pos.x = 0;

        this.transform.localPosition = pos;
    }
}
