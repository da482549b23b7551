// Stand-in for the Unity engine (UnityEngine.Sprite, Texture, Texture2D): blank art that only has names.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private readonly Texture2D m_Texture;

        // textureName: the texture (sheet) the sprite is cut from, e.g. "tex_calcsys_1" for
        // "tex_calcsys_1/calcsys_head_1"; the texture's name is empty when it is not given.
        public Sprite(string name, string textureName = null)
        {
            this.name = name;
            m_Texture = new Texture2D(textureName ?? "");
        }

        public Texture2D texture { get { return m_Texture; } }
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D(string name) { this.name = name; }
    }
}
