/*
 * Test keys for an Animator's integer parameter "state": C sets it to stateIndex, and R resets it
 * to 0. dropSpeed is not read here.
 */
using UnityEngine;

public class TestChangeAnimationState : MonoBehaviour {
    public Animator curAnimator;
    public int stateIndex = 0;
    public float dropSpeed = 65.0f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.C))
        {
            curAnimator.SetInteger("state", stateIndex);
        }

        if(Input.GetKeyDown(KeyCode.R))
        {
            // Re-enabling first lets the reset work even when the animator was disabled.
            curAnimator.enabled = true;
            curAnimator.SetInteger("state", 0);
        }
	}
}
