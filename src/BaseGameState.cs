/*
 * Base class for one game state. The public Enter, Exit and Update methods call protected hooks
 * that subclasses override, and ChangeState asks the application context for the IStateService to
 * switch states.
 */
using UnityEngine;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Services;
using Loxodon.Framework.Bundles;
using ClientCore;
using SharpCore;

public abstract class BaseGameState
{
	
	protected BaseGameState()
	{
		
	}
	
	public void Enter()
	{
		OnEnter ();
	}
	
	public void Exit()
	{
		OnExit ();
	}
	
	public void Update()
	{
		OnUpdate ();
	}
	
	protected virtual void OnEnter()
	{
		
		
	}
	
	protected virtual void OnExit()
	{
		
		
	}
	
	protected virtual void OnUpdate()
	{
		
	}

	public virtual void OnApplicationPause(bool pauseStatus)
	{
		
	}
	
	public virtual void OnApplicationQuit()
	{
		
	}
	
	/// <summary>
	/// Looks up the service on each call, so it fails until an IStateService is registered in the
	/// context.
	/// </summary>
	public void ChangeState(StateType state)
	{
		ApplicationContext context = Context.GetApplicationContext();
		IStateService stateService = context.GetService<IStateService>();
		
		stateService.ChangeState(state);
	}
}
