/*
 * Game start state. It sets the frame rate and drop constants, counts a launch, loads tables,
 * subscribes to LogoFadeOut and starts loading the BeginGame window. OnUpdate shows the window
 * only once the load has finished and the fade-out message has arrived, in either order, and only
 * once.
 */
using UnityEngine;
using System;
using ClientCore;
using SharpCore;

public class StartGameState : BaseGameState
{
	IDisposable _logoFadeOutMsg;
    public StartGameState()
	{
		
	}
	
	protected override void OnEnter ()
	{
		base.OnEnter ();

        Application.targetFrameRate = 60;

        Constants.pieceDropSpeed = 0.01f;
        Constants.pieceDropAccelerate = 0.0063f;

		//统计游戏启动次数
		StatManager.instance.Event (StatEvent.GameLaunch);

        // 加载静态数据表
        TSingleton<TableDB>.Singleton.LoadTables();
		_logoFadeOutMsg = SharpCore.Messaging.Messenger.Default.Subscribe<object> ("LogoFadeOut",OnLogoFadeOut);

		float startTime = Time.time;
		Debug.Log ("start load time:" + startTime);
		UIManager.instance.LoadWindow ("BeginGame", UILayer.HUD, wnd =>{
			_uiLoaded = true;
			Debug.Log ("end load time:" + (Time.time - startTime));
		});
	}

	private bool _uiLoaded;
	private bool _logoFadeOut;
	void OnLogoFadeOut(object obj)
	{
		_logoFadeOut = true;
	}

	protected override void OnExit ()
	{
		base.OnExit ();
		// Disposing the subscription stops any later LogoFadeOut messages from reaching this
		// state.
		_logoFadeOutMsg.Dispose ();
	}

	private bool _showUI = false;
	protected override void OnUpdate ()
	{
		base.OnUpdate ();

		if (!_showUI && _uiLoaded && _logoFadeOut) {
			UIManager.instance.ShowWindow ("BeginGame");
			_showUI = true;
		}
	}
}
