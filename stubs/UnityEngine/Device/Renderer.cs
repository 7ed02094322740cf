// Stand-in for UnityEngine's Renderer: nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }
}
