using UnityEngine;
using Org.BouncyCastle.Utilities.Date;

public class TestPref : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // The Unix ms time is round-tripped through a float pref every frame. A float keeps about
        // 7 digits, so the logged value loses precision.
        PlayerPrefs.SetFloat("TestPrefFloat", DateTimeUtilities.CurrentUnixMs());
        float val = PlayerPrefs.GetFloat("TestPrefFloat");
        Debug.Log("val:" + (long)val + ",max:" + System.Int64.MaxValue);
    }
}
