// Stand-in for DOTween (namespace DG.Tweening): the game only names the namespace, so this holds
// the library's entry type and nothing else. There are no DOTween tweens here.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
