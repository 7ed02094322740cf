// Stand-in for UnityEngine's Camera: nothing is rendered; Camera.main finds the active camera tagged "MainCamera".
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }
}
