using UnityEngine;
using GameNet;
using BestHTTP;

public class TestRequest : MonoBehaviour {
    HTTPRequest _httpRequest;
    BaseGameRequest _req;

    // Use this for initialization
    void Start ()
    {
    }

    void SendTest()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}
