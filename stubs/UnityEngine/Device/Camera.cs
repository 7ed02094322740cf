// Stand-in for UnityEngine's Camera: nothing is rendered; Camera.main finds the scene's camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.AllObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera == null)
                    {
                        continue;
                    }
                    if (go.tag == "MainCamera" && go.activeInHierarchy && camera.enabled)
                    {
                        return camera;
                    }
                    if (first == null)
                    {
                        first = camera;
                    }
                }
                return first;
            }
        }
    }
}
