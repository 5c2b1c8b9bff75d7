/*
 * Test behaviour: pressing C sets the item manager's rainbow count to 1. CreateRainbow acts only
 * while the logic FSM is idle. It sets _start, moves the FSM into the rainbow preparation state,
 * and leaves a callback that returns it to idle once the rainbow is created.
 */
using UnityEngine;
using ClientCore;

public class TestRainbow : MonoBehaviour {
    bool _lastLock;
    bool _start;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.C))
        {
            TSingleton<ItemManager>.Singleton.rainbowCount = 1;
        }
    }
    private void CreateRainbow(LogicMain logic)
    {
        if (!(logic.GetFSM().CurrentState() is MainState_Idle))
            return;

        Debug.Log("create rainbow");
        _start = true;
        // The callback is assigned before ChangeState, so it is already in place when the
        // preparation state is entered.
        MainState_PrepareRainbow.instance.onCreated = () =>
        {
            logic.GetFSM().ChangeState(MainState_Idle.instance);
        };
        logic.GetFSM().ChangeState(MainState_PrepareRainbow.instance);
    }
}
