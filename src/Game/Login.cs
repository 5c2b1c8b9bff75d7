using System.Collections.Generic;
using ClientCore;
using Facebook.Unity;
using Loxodon.Framework.Contexts;
using UnityEngine;

/// <summary>A way of signing the player in; a successful sign-in enters the game (StateType.In).</summary>
public interface ILoginService
{
    void Login();
}

/// <summary>Plays with the record on this device.</summary>
public class LocalLogin : ILoginService
{
    public void Login()
    {
        GameRecord.User.Login = true;
        GameRecord.Singleton.SaveUser(true);
        Context.GetApplicationContext().GetService<IStateService>().ChangeState(StateType.In);
    }
}

/// <summary>Signs in with Facebook; without a Facebook session the player stays on the loading screen.</summary>
public class FacebookLogin : ILoginService
{
    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, result =>
        {
            if (!FB.IsLoggedIn)
            {
                Debug.Log("Facebook login failed: " + (result.Cancelled ? "cancelled" : result.Error));
                return;
            }
            new LocalLogin().Login();
        });
    }
}
