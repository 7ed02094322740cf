// Stand-in for UnityEngine.SceneManagement's SceneManager: scenes are built by the host's registered builders.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.LoadSceneAsync(sceneBuildIndex);
        }
    }
}
