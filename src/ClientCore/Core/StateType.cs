namespace ClientCore
{
    /// <summary>The game's states: Init sets up services, Start loads tables and the first window, In is the game itself.</summary>
    public enum StateType
    {
        Init,
        Start,
        In,
    }

    public interface IStateService
    {
        void ChangeState(StateType stateType);
        void Update();
        void OnApplicationPause(bool pauseStatus);
        void OnApplicationQuit();
    }
}
