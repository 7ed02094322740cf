// Stand-in for the UnityEngine.Assertions namespace: the game imports it but uses none of its types.
namespace UnityEngine.Assertions
{
    internal static class AssertionsPlaceholder
    {
    }
}
