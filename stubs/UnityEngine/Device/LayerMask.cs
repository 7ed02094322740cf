// Stand-in for UnityEngine's LayerMask: the layers the game asks for, "Default" and the project's "UI3D".
namespace UnityEngine
{
    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "UI3D": return 8;
                default: return -1;
            }
        }
    }
}
