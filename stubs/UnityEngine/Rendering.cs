// Stand-in for Unity's UnityEngine meshes, renderers, materials, shaders, textures and particle systems (not the real engine): data only, nothing draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector3[] norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        List<int[]> subs = new List<int[]>();

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Copy(verts); } set { verts = Copy(value); } }
        public Vector3[] normals { get { return Copy(norms); } set { norms = Copy(value); } }
        public Vector2[] uv { get { return Copy(uvs); } set { uvs = Copy(value); } }
        public int vertexCount { get { return verts.Length; } }
        public int subMeshCount { get { return subs.Count; } }

        public int[] triangles
        {
            get { var all = new List<int>(); foreach (var s in subs) all.AddRange(s); return all.ToArray(); }
            set { subs.Clear(); subs.Add(Copy(value)); }
        }

        public int[] GetTriangles(int submesh) { return Copy(subs[submesh]); }

        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            foreach (var s in subs)
                for (int i = 0; i + 2 < s.Length; i += 3)
                {
                    Vector3 a = verts[s[i]], b = verts[s[i + 1]], c = verts[s[i + 2]];
                    var f = Vector3.Cross(b - a, c - a);
                    n[s[i]] += f; n[s[i + 1]] += f; n[s[i + 2]] += f;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }

        // Copies each instance's data at call time: all its vertices, the triangles of its subMeshIndex.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var v = new List<Vector3>(); var nn = new List<Vector3>(); var u = new List<Vector2>();
            var s = new List<int[]>(); var merged = new List<int>();
            bool anyUv = false, anyN = false;
            foreach (var ci in combine) { if (ci.mesh == null) continue; anyUv |= ci.mesh.uvs.Length > 0; anyN |= ci.mesh.norms.Length > 0; }
            foreach (var ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null) { Debug.LogWarning("Combine mesh instance is null"); continue; }
                int off = v.Count;
                // Vertices are copied as they are: useMatrices is ignored and CombineInstance has
                // no transform, while Unity applies each instance's matrix when useMatrices is
                // true.
                v.AddRange(m.verts);
                for (int i = 0; i < m.verts.Length; i++)
                {
                    if (anyUv) u.Add(i < m.uvs.Length ? m.uvs[i] : new Vector2(0, 0));
                    if (anyN) nn.Add(i < m.norms.Length ? m.norms[i] : new Vector3(0, 0, 0));
                }
                int[] t = ci.subMeshIndex < m.subs.Count ? (int[])m.subs[ci.subMeshIndex].Clone() : new int[0];
                for (int i = 0; i < t.Length; i++) t[i] += off;
                if (mergeSubMeshes) merged.AddRange(t); else s.Add(t);
            }
            if (mergeSubMeshes) s.Add(merged.ToArray());
            verts = v.ToArray(); uvs = u.ToArray(); norms = nn.ToArray(); subs = s;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Reading mesh returns the shared mesh itself. Unity's MeshFilter.mesh instead gives the
        /// filter its own copy the first time it is read.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];
        Dictionary<string, object> block = new Dictionary<string, object>();

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        // The renderer's own instances: a shared material is copied the first time it is read here.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < slots.Length; i++)
                    if (slots[i] != null && slots[i].owner != this)
                    {
                        var m = new Material(slots[i]);
                        m.name = slots[i].name + " (Instance)";
                        m.owner = this;
                        slots[i] = m;
                    }
                return (Material[])slots.Clone();
            }
            set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { materials = value; }
        }

        public Material material
        {
            get { return slots.Length == 0 ? null : materials[0]; }
            set { sharedMaterial = value; }
        }

        public Material sharedMaterial
        {
            get { return slots.Length == 0 ? null : slots[0]; }
            set { if (slots.Length == 0) slots = new Material[1]; slots[0] = value; }
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.values = new Dictionary<string, object>(block); }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new Dictionary<string, object>(properties.values); }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; }
        public Transform rootBone { get; set; }
        public Bounds localBounds { get; set; }
    }

    public sealed class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public Color GetColor(string name) { return values.TryGetValue(name, out var v) ? (Color)v : new Color(0, 0, 0, 0); }
        public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? (float)v : 0f; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// An unknown name still creates a new cached Shader, so this never returns null. Unity
        /// returns null for a shader it can't find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        internal Renderer owner;
        Dictionary<string, object> props = new Dictionary<string, object>();

        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            props = new Dictionary<string, object>(source.props);
        }

        T Get<T>(string n, T def) { return props.TryGetValue(n, out var v) ? (T)v : def; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public int GetInt(string name) { return Get(name, 0); }
        public void SetInt(string name, int value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, new Color(1, 1, 1, 1)); }
        public void SetColor(string name, Color value) { props[name] = value; }
    }

    public sealed class ParticleSystem : Component
    {
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        bool looping = true;

        /// <summary>
        /// Play only sets isPlaying. Nothing is emitted or simulated, and isPlaying stays true.
        /// </summary>
        public void Play() { isPlaying = true; }
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get { return ps.looping; } set { ps.looping = value; } }
        }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // Pixels are RGBA bytes, row 0 at the bottom as in Unity.
    public class Texture2D : Texture
    {
        byte[] px;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// textureFormat and mipChain are ignored: pixels are always four bytes each, and no
        /// mipmaps exist.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }

        void Resize(int w, int h) { width = w; height = h; px = new byte[w * h * 4]; }

        public Color GetPixel(int x, int y)
        {
            // Coordinates index the byte array directly, with no wrap or clamp. Unity applies the
            // texture's wrap mode to out-of-range pixels.
            int i = (y * width + x) * 4;
            return new Color(px[i] / 255f, px[i + 1] / 255f, px[i + 2] / 255f, px[i + 3] / 255f);
        }

        public void SetPixel(int x, int y, Color c)
        {
            int i = (y * width + x) * 4;
            px[i] = B(c.r); px[i + 1] = B(c.g); px[i + 2] = B(c.b); px[i + 3] = B(c.a);
        }
        static byte B(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
        // Nothing to upload: no GPU here, the pixels are already in place.
        public void Apply() { }

        // Decodes PNG/JPEG; the texture takes the image's size.
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(img.Width, img.Height);
            int row = img.Width * 4;
            for (int y = 0; y < img.Height; y++) Array.Copy(img.Data, y * row, px, (img.Height - 1 - y) * row, row);
            return true;
        }

        // Shelf-packs the textures (tallest first) into the smallest power-of-two atlas that holds them,
        // resizes this texture to it and returns each input's rect in 0..1 atlas space, in input order.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048)
        {
            int n = textures.Length;
            var order = new int[n];
            for (int i = 0; i < n; i++) order[i] = i;
            Array.Sort(order, (a, b) => textures[b].height != textures[a].height ? textures[b].height - textures[a].height : a - b);
            int w = 1;
            foreach (var t in textures) while (w < t.width + padding) w *= 2;
            var xs = new int[n]; var ys = new int[n];
            int h;
            while (true)
            {
                int x = 0, y = 0, shelf = 0;
                foreach (int i in order)
                {
                    var t = textures[i];
                    if (x + t.width > w) { x = 0; y += shelf + padding; shelf = 0; }
                    xs[i] = x; ys[i] = y;
                    x += t.width + padding;
                    shelf = Math.Max(shelf, t.height);
                }
                int used = y + shelf;
                h = 1;
                while (h < used) h *= 2;
                // At maximumAtlasSize the width stops growing, the height may go past it, and
                // nothing is scaled. Unity instead scales the textures down to fit the maximum
                // size.
                if (h <= w || w >= maximumAtlasSize) break;
                w *= 2;
            }
            Resize(w, h);
            var rects = new Rect[n];
            for (int i = 0; i < n; i++)
            {
                var t = textures[i];
                for (int r = 0; r < t.height; r++)
                    Array.Copy(t.px, r * t.width * 4, px, ((ys[i] + r) * w + xs[i]) * 4, t.width * 4);
                rects[i] = new Rect((float)xs[i] / w, (float)ys[i] / h, (float)t.width / w, (float)t.height / h);
            }
            return rects;
        }
    }
}
