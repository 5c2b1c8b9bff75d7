/*
 * Fills the state table for the game build: InitGameState, StartGameState and InGameState for
 * Init, Start and In. The base constructor then enters Init.
 */
using UnityEngine;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Views;
using Loxodon.Framework.Services;
using Loxodon.Framework.Bundles;
using ClientCore;
using Security;
public class GameStateService : BaseStateService
{
	public GameStateService()
	{

	}
	
	protected override void RegisterState()
	{
		_statesDic[StateType.Init] = new InitGameState();

		_statesDic[StateType.Start] = new StartGameState();
		_statesDic[StateType.In] = new InGameState ();
	}
	

}
