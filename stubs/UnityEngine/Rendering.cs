// Stands in for the Unity engine: renderers, materials, shaders, textures, meshes, fonts and the
// other drawing components. Nothing is drawn; they keep their values. A texture is a blank
// placeholder with a name and a size (Texture2D keeps real pixels once they are set or read).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public bool isSupported { get { return true; } }

        // Any name gives a shader of that name.
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        // The renderer whose own copy this is (Renderer.material).
        internal Renderer instanceOwner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            vectors = new Dictionary<string, Vector4>(source.vectors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }


        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            float value;
            floats.TryGetValue(propertyName, out value);
            return value;
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color value;
            return colors.TryGetValue(propertyName, out value) ? value : new Color(1f, 1f, 1f, 1f);
        }

        public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }

        // Interpolates the float, colour and vector properties the two materials share.
        public void Lerp(Material start, Material end, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            foreach (KeyValuePair<string, float> p in start.floats)
                if (end.floats.ContainsKey(p.Key)) floats[p.Key] = p.Value + (end.floats[p.Key] - p.Value) * t;
            foreach (KeyValuePair<string, Color> p in start.colors)
                if (end.colors.ContainsKey(p.Key)) colors[p.Key] = Color.Lerp(p.Value, end.colors[p.Key], t);
            foreach (KeyValuePair<string, Vector4> p in start.vectors)
            {
                if (!end.vectors.ContainsKey(p.Key)) continue;
                Vector4 a = p.Value, b = end.vectors[p.Key];
                vectors[p.Key] = new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;


        // The renderer's own copy of its material, made on first use as Unity does.
        public Material material
        {
            get
            {
                if (m_Material != null && m_Material.instanceOwner != this)
                {
                    Material copy = new Material(m_Material);
                    copy.name = m_Material.name + " (Instance)";
                    copy.instanceOwner = this;
                    m_Material = copy;
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        // Made on first use, so large placeholders cost nothing.
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        Color[] Pixels
        {
            get
            {
                if (pixels == null) pixels = new Color[m_Width * m_Height];
                return pixels;
            }
        }

        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }

        public void SetPixels(Color[] colors) { Array.Copy(colors, Pixels, Pixels.Length); }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Projector : Behaviour
    {
        public float orthographicSize = 2f;
    }

    public class GUIElement : Behaviour
    {
    }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Texture texture;
    }

    public struct CharacterInfo
    {
        // The glyph quad: width across, height negative (downwards from the top).
        public Rect vert;
    }

    public class Font : Object
    {
        // No glyph data: a glyph is half the size wide and the size tall; a space has an empty quad.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo();
            if (ch != ' ') info.vert = new Rect(0f, 0f, size * 0.5f, -size);
            return true;
        }
    }
}
