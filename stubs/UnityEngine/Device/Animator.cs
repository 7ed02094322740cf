// Stand-in for UnityEngine's Animator: no animation runs; Play does nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }
    }
}
