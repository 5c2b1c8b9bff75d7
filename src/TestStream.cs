/*
 * Test behaviour: pressing R calls createStream on every grid cell of the current level.
 */
using UnityEngine;
using ClientCore;

public class TestStream : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.R))
        {
            CreateStreams();
        }
	}

    private void CreateStreams()
    {
        int row = GridManager.instance.level.getRow();
        int column = GridManager.instance.level.getColumn();
        for (int i = 0; i < row; ++i)
        {
            for (int j = 0; j < column; ++j)
            {
                // The grid array is indexed [column, row], so the inner column index j comes
                // first.
                GridManager.instance.m_grids[j, i].createStream();
            }
        }        
    }
}
