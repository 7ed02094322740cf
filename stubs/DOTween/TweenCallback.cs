// Stand-in for DOTween's TweenCallback: the delegate run when a tween completes.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
