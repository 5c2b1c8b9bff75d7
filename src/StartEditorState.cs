/*
 * Editor start state. It loads tables and sets the frame rate and piece drop constants, then moves
 * to the In state once the UI bundles finish preloading.
 */
using UnityEngine;
using ClientCore;

public class StartEditorState : BaseGameState
{
    public StartEditorState()
	{
		
	}
	
	protected override void OnEnter ()
	{
		base.OnEnter ();

        TSingleton<TableDB>.Singleton.LoadTables ();
		Application.targetFrameRate = 60;

		Constants.pieceDropSpeed = 0.01f;
		Constants.pieceDropAccelerate = 0.0063f;

		TSingleton<UIManager>.Singleton.PreLoadBundle(2,()=>{
			this.ChangeState(StateType.In);
		});
	}
}
