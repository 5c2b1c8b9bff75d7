/*
 * Keyboard test hooks for the guide and story features, all driven by the one guideId. N opens the
 * "NewbieGuide" window on the Guide layer with that guide's table row. S sets that guide. B loads
 * a story person using the animation name and dialog id from the story point row with the same id.
 * A loads the profits story.
 */
using UnityEngine;
using ClientCore;

public class TestNewbieGuide : MonoBehaviour {
    public int guideId = 3;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.N))
        {
            var config = TSingleton<TableDB>.Singleton.NewbieGuideTable[guideId];
            UIManager.instance.ShowWindow("NewbieGuide", new object[]{config}, UILayer.Guide);
        }

        if(Input.GetKeyDown(KeyCode.S))
        {
            Debug.Log("Set Guide");
            GuideManager.instance.SetGuide(guideId);
        }

        if(Input.GetKeyDown(KeyCode.B))
        {
            MapObjectManager.instance.LoadStoryPersonWithStoryID(TSingleton<TableDB>.Singleton.StoryPointTable[guideId].m_AniName, TSingleton<TableDB>.Singleton.StoryPointTable[guideId].m_DialogId);
        }

        if(Input.GetKeyDown(KeyCode.A))
        {
            MapObjectManager.instance.LoadProfitsStory(guideId);
        }
	}
}
