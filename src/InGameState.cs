/*
 * In-game state. Entering creates a fresh ClientManager and starts the game. Each update ticks
 * that client and the version manager, and pausing uploads the user's record through
 * PlayerWatcher.
 */
using UnityEngine;


using ClientCore;
using Security;

public class InGameState : BaseGameState {
	ClientManager _client;

	public InGameState()
	{
		
	}
	
	protected override void OnEnter()
	{
		base.OnEnter ();

		_client = new ClientManager();
		_client.StartGame ();

	}
	
	protected override void OnExit()
	{
		base.OnExit ();

	}
	
	protected override void OnUpdate()
	{
		base.OnUpdate ();
		_client.Update ();
		VersionManager.instance.Update ();

	}
	
	public override void OnApplicationPause(bool pauseStatus)
	{
		base.OnApplicationPause(pauseStatus);

		// Runs on both pause and resume, because pauseStatus is not checked.
		PlayerWatcher.instance.UploadData (GameRecord.User);
	}
	
	public override void OnApplicationQuit()
	{
		base.OnApplicationQuit();
	}
}
