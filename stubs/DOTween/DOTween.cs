// Stand-in for DOTween (namespace DG.Tweening): the game only names the namespace, so this holds
// the one entry point that makes it exist. There are no DOTween tweens here.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Kills every running tween and returns how many there were: none here.</summary>
        public static int KillAll() { return 0; }
    }
}
