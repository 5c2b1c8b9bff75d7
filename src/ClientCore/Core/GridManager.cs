namespace ClientCore
{
    /// <summary>The match-3 board of the current level.</summary>
    public class GridManager
    {
        public static GridManager instance;

        public static GridManager Instance()
        {
            return instance ?? (instance = new GridManager());
        }

        public void StartLevel(int level)
        {
        }
    }
}
