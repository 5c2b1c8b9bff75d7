/*
 * Persistent scene object that boots the game. Awake keeps the screen awake and sets up tweening
 * and logging. It then creates the GameStateService, which enters Init at once, and registers it
 * as IStateService. Start switches to the Start state and publishes the logo fade-out message one
 * second later. Update ticks the timer heap and the current state each frame, and pause and quit
 * events are passed on to the state service.
 */
using UnityEngine;
using Loxodon.Framework.Contexts;
using ClientCore;
using Firebase.Messaging;
using Firebase;
using sylerix.util;
using Security;
using Stores;

using Firebase.Analytics;
using SharpCore;



public class GameLauncher : MonoBehaviour
{
	ClientManager _client;

	protected BaseStateService _gameState;
	
	void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//不要随便调换加载顺序
		GameObject.DontDestroyOnLoad (gameObject);

		// Sets up LeanTween with room for 1500 simultaneous tweens.
		LeanTween.init (1500);

		LoggerHelper.Info ("StartLogger", false);
		Debug.logger.logEnabled = Debug.isDebugBuild;
		if (Debug.isDebugBuild) {
			SRDebug.Init();
		}
        
        ApplicationContext context = Context.GetApplicationContext();
	
		_gameState = new GameStateService();
		// Registration comes after the constructor has already entered Init, so the Init state
		// cannot reach IStateService through the context during its OnEnter.
		context.GetContainer().Register<IStateService>(_gameState);

		FirebaseMessaging.TokenReceived += FirebaseMessaging_TokenReceived;
	}


	private void FirebaseMessaging_TokenReceived (object sender, TokenReceivedEventArgs e)
	{
		Debug.Log("Token:"+ e.Token);
	}

	void Start()
    {
		_gameState.ChangeState(StateType.Start);
		// The launch logo shows for a second, then fades out.
		Invoke("LogoFadeOut", 1f);
	}

	void LogoFadeOut()
	{
		// StartGameState listens for this message and waits for it before showing its window.
		SharpCore.Messaging.Messenger.Default.Publish("LogoFadeOut", null);
	}

	void CleanNotification()
	{

	}
	
    void Update()
    {
        TimerHeap.Tick();
        _gameState.Update();

		//FB卡bug
		if (Input.GetKeyDown (KeyCode.Home)) {
			StatManager.instance.OperateEvent (StatOpEvent.AutoTest);
		}
    }
    
    #region 推送
    void RegisterFirebaseMessage()
    {
        FirebaseMessaging.MessageReceived += FirebaseMessaging_MessageReceived;
    }
    
    private void FirebaseMessaging_MessageReceived (object sender, MessageReceivedEventArgs e)
    {
       
    }
    
    private static void NotificationMessage(string message)
    {

    }
    #endregion
     

    void OnApplicationPause(bool pause)
    {
		_gameState.OnApplicationPause (pause);
	}

	void OnApplicationQuit()
    {
		_gameState.OnApplicationQuit ();
    }
}
