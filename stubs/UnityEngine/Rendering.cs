// Engine stand-in (not Unity): textures with real pixels, sprites, materials, meshes, renderers,
// audio and animation that remember their state; nothing is drawn or heard.
using System.Collections.Generic;
using Unity.Collections;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        // RGBA32 pixels, row by row from the bottom.
        private readonly Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public int width { get; }
        public int height { get; }

        public Color[] GetPixels()
        {
            var colors = new Color[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                colors[i] = pixels[i];
            }
            return colors;
        }

        public void SetPixels(Color[] colors)
        {
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = colors[i];
            }
        }

        // Outside the texture the coordinates repeat, as with Unity's default wrap mode.
        public void SetPixel(int x, int y, Color color)
        {
            pixels[(x % width + width) % width + (y % height + height) % height * width] = color;
        }

        /// <summary>
        /// Apply does nothing here. Unity uploads the changed pixels to the GPU, but in this stub
        /// the pixel array is the only copy, so SetPixel and SetPixels already show in GetPixels.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// A writable view of the texture's own pixels.
        /// </summary>
        public NativeArray<T> GetRawTextureData<T>() where T : struct
        {
            // The pixel array is cast to T[], so only T = Color32 works here, and any other type
            // throws InvalidCastException. Unity reinterprets the raw bytes as any struct type.
            return new NativeArray<T>((T[])(object)pixels);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// This stub never returns null and makes a new Shader for any name. Unity's Shader.Find
        /// gives null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source) : this(source.shader)
        {
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            colors.TryGetValue(name, out Color value);
            return value;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public bool enabled { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
        public bool receiveShadows { get; set; }

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(Shader.Find("Standard"))); }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class CanvasRenderer : Component
    {
        private float alpha = 1;

        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }

    public class AudioSource : Component
    {
        public bool mute { get; set; }
        public AudioClip clip { get; set; }

        /// <summary>
        /// The clip last played (host use).
        /// </summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// The state last played (host use).
        /// </summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}

namespace Unity.Collections
{
    public struct NativeArray<T> where T : struct
    {
        private readonly T[] array;

        /// <summary>
        /// The stub keeps the given array itself, with no allocator and no Dispose, so index writes
        /// change that array. Unity's NativeArray constructor copies a managed array into native
        /// memory.
        /// </summary>
        public NativeArray(T[] array)
        {
            this.array = array;
        }

        public int Length
        {
            get { return array.Length; }
        }

        public T this[int index]
        {
            get { return array[index]; }
            set { array[index] = value; }
        }
    }
}
