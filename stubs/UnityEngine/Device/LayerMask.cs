// Stand-in for UnityEngine's LayerMask: Unity's built-in layer names and the project's "UI3D".
namespace UnityEngine
{
    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "UI3D": return 8;
                default: return -1;
            }
        }
    }
}
