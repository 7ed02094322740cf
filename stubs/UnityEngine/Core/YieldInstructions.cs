// Stand-in for UnityEngine's yield instructions: YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// CustomYieldInstruction and AsyncOperation.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's CustomYieldInstruction, this class does not implement IEnumerator and only
    /// exposes keepWaiting.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int m_sceneIndex;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
