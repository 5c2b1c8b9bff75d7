using UnityEngine;

public class TestChangeRenderOrder : MonoBehaviour {
    public Renderer render;
    public int order = 0;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(render != null)
        {
            // This is set every frame, so a change to order in the Inspector shows at once.
            render.sortingOrder = order;
        }
	}
}
