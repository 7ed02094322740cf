// Stand-in for UnityEngine's Material and Shader: nothing is drawn; a material keeps its shader,
// colours and textures by property id.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

        public static Shader Find(string name)
        {
            // Any name yields a new shader here, while Unity's Shader.Find returns null for a
            // shader it cannot find.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_ids.TryGetValue(name, out id))
            {
                id = s_ids.Count + 1;
                s_ids[name] = id;
            }
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, Color> m_colors = new Dictionary<int, Color>();
        readonly Dictionary<int, Texture> m_textures = new Dictionary<int, Texture>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetColor(int nameID, Color color)
        {
            m_colors[nameID] = color;
        }

        public Color GetColor(int nameID)
        {
            Color color;
            return m_colors.TryGetValue(nameID, out color) ? color : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTexture(int nameID, Texture texture)
        {
            m_textures[nameID] = texture;
        }

        public Texture GetTexture(int nameID)
        {
            Texture texture;
            return m_textures.TryGetValue(nameID, out texture) ? texture : null;
        }
    }
}
