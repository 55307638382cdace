// Stand-in for DOTween (DG.Tweening): the scripts only name its namespace, so it holds no more.
namespace DG.Tweening
{
    public static class DOTween { }
}
