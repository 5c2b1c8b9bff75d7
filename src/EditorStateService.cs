/*
 * Fills the state table for the editor build: editor-specific Init and Start states, plus the same
 * InGameState the game build uses.
 */
using UnityEngine;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Views;
using Loxodon.Framework.Services;
using Loxodon.Framework.Bundles;
using ClientCore;
using Security;
using SharpCore;

public class EditorStateService : BaseStateService
{
	public EditorStateService()
	{

	}
	
	protected override void RegisterState()
	{
		_statesDic[StateType.Init] = new InitEditorState();

		_statesDic[StateType.Start] = new StartEditorState();
		_statesDic[StateType.In] = new InGameState ();
	}
}
