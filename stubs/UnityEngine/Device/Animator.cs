// Stand-in for UnityEngine's Animator: no animation runs; Play records the state's name.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string m_stateName;

        public void Play(string stateName)
        {
            m_stateName = stateName;
        }
    }
}
