namespace GameNet
{
    /// <summary>A request to the game server.</summary>
    public class BaseGameRequest
    {
    }
}
