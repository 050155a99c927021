// Stand-in for UnityEngine's assets and visible components: textures, materials, renderers, text,
// sound, animation and IMGUI. The renderer is not rebuilt: these only keep what the scripts set.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public Color GetPixel(int x, int y)
		{
			// Coordinates outside the texture are always clamped here, unlike Unity, where the
			// texture's wrap mode decides between clamping and repeating.
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		/// <summary>
		/// Does nothing here, unlike Unity, where Apply uploads the pixels to the GPU; GetPixel
		/// reads the array either way.
		/// </summary>
		public void Apply(bool updateMipmaps = true) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture.name }; }
	}

	public class Material : Object
	{
		public Material() { name = "Default-Material"; }
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color; mainTexture = source.mainTexture; textureScale = source.textureScale;
		}
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 textureScale { get; set; } = Vector2.one;
		public void SetTextureScale(string propertyName, Vector2 scale) { textureScale = scale; }
	}

	public class Renderer : Component
	{
		private Material _material;
		internal bool instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return _material; } set { _material = value; } }
		/// <summary>The renderer's own material: a shared one is copied on first use, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!instanced) { _material = _material == null ? new Material() : new Material(_material); instanced = true; }
				return _material;
			}
			set { _material = value; instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TextMesh : Component { public string text { get; set; } = string.Empty; }

	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played.</summary>
		public string state { get; private set; }
		/// <summary>States whose clip ends with the object switched off (a clip that animates its active flag).</summary>
		public readonly System.Collections.Generic.HashSet<string> hidingStates = new System.Collections.Generic.HashSet<string>();
		public void Play(string stateName)
		{
			state = stateName;
			// Only the name is kept and nothing animates; a hiding state switches the object off
			// at once, not when its clip ends.
			if (hidingStates.Contains(stateName)) gameObject.SetActive(false);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool bypassEffects { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
		public float spatialBlend { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>Reports the clip's name to the host: that is how a run hears a sound.</summary>
		public void Play()
		{
			// isPlaying stays true until Stop, unlike Unity, where it turns false once a clip that
			// does not loop has ended.
			isPlaying = clip != null;
			if (clip != null) Host.Report("Sound " + clip.name + (loop ? " (loop)" : string.Empty));
		}
		public void Stop() { isPlaying = false; }
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static int depth { get; set; }
		public static GUISkin skin { get; set; }
		/// <summary>True when the host tapped inside the rect during this frame.</summary>
		public static bool Button(Rect position, string text, string style = null)
		{
			return Host.guiTap.HasValue && position.Contains(Host.guiTap.Value);
		}
	}
}
