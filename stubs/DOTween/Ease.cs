// Stand-in for DOTween's Ease: the easing curves the game picks.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutQuad,
        OutQuad,
        OutBack,
    }
}
