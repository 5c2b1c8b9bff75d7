/*
 * Keeps the registered game states keyed by StateType and tracks the single current one. It
 * forwards per-frame updates and application pause and quit events to that state, and does nothing
 * while no state is current.
 */
using UnityEngine;
using System.Collections.Generic;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Services;
using Loxodon.Framework.Bundles;
using ClientCore;
using SharpCore;


public abstract class BaseStateService : IStateService
{
	private BaseGameState _curGameState;
	
	protected Dictionary<StateType ,BaseGameState> _statesDic = new Dictionary<StateType, BaseGameState>();
	
	
	public BaseStateService()
	{
		// RegisterState runs before the subclass constructor body, and Init is entered right away,
		// so Init's OnEnter runs inside this constructor.
		RegisterState ();
		ChangeState(StateType.Init);
	}
	
	protected abstract void RegisterState();
	
	public void ChangeState(StateType stateType)
	{
		BaseGameState nextGameState = _statesDic [stateType];

		// Asking for the state that is already current skips both Exit and Enter.
		if (!object.ReferenceEquals (_curGameState, nextGameState)) {
			if (_curGameState != null) {
				_curGameState.Exit ();
			}
			
			_curGameState = nextGameState;
			_curGameState.Enter ();
		}
	}
	
	public void Update()
	{
		if (_curGameState != null) 
		{
			_curGameState.Update();
		}
	}
	
	
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		if (_curGameState != null) 
		{
			_curGameState.OnApplicationPause(pauseStatus);
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		if (_curGameState != null) 
		{
			_curGameState.OnApplicationQuit();
		}
	}
}
