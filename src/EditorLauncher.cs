using UnityEngine;
using Loxodon.Framework.Contexts;
using ClientCore;
using SharpCore;

/// <summary>
/// The editor's start: runs EditorStateService (InitEditorState, StartEditorState, InGameState)
/// as GameLauncher runs GameStateService.
/// </summary>
public class EditorLauncher : MonoBehaviour
{
	protected BaseStateService _gameState;

	void Awake ()
	{
		GameObject.DontDestroyOnLoad (gameObject);

		ApplicationContext context = Context.GetApplicationContext();
		_gameState = new EditorStateService();
		context.GetContainer().Register<IStateService>(_gameState);
	}

	void Start()
	{
		_gameState.ChangeState(StateType.Start);
	}

	void Update()
	{
		TimerHeap.Tick();
		_gameState.Update();
	}
}
