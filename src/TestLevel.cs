/*
 * Debug behaviour: pressing C completes the current target through the grid manager's target
 * manager. EnterLevel enters the GAME scene type with id 1 through the Scene singleton. Start only
 * reads the renderer's material.
 */
using UnityEngine;

using ClientCore;
using ClientCore.BattleEvents;
using Org.BouncyCastle.Utilities.Date;

public class TestLevel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Renderer r = this.GetComponent<Renderer>();
        Material m = r.material;       
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.C))
        {
            GridManager.instance.targetManager.CompleteTarget();
        }
    }

    public void EnterLevel()
    {
        TSingleton<Scene>.Singleton.EnterScene(Scene.SceneType.GAME, 1);
    }
}
