// Stand-in for Unity's drawing, kept plain: nothing is rendered, but sprites, cameras, particles, text and
// immediate-mode GUI hold what the game sets, and GUI keeps what it drew in the last frame for the host to show.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public Rect rect;
		public Texture2D texture;
		public Bounds bounds;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			Vector3 center = new Vector3((.5f - pivot.x) * size.x, (.5f - pivot.y) * size.y, 0f);
			return new Sprite { texture = texture, rect = rect, bounds = new Bounds(center, size) };
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public enum CameraClearFlags { Skybox, SolidColor }

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float depth;
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public int cullingMask = -1;

		public static Camera main {
			get { return Engine.Live<Camera>().Find(c => c.enabled && c.tag == "MainCamera"); }
		}
	}

	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 position;
		}

		Particle[] set = new Particle[0];
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public Color startColor;

		public void Play () {
			isPlaying = true;
			isPaused = false;
		}

		public void Pause () {
			isPlaying = false;
			isPaused = true;
		}

		public void Clear () {
			set = new Particle[0];
		}

		// None are emitted: only the particles set are there.
		public int GetParticles (Particle[] particles) {
			int count = System.Math.Min(set.Length, particles.Length);
			System.Array.Copy(set, particles, count);
			return count;
		}

		public void SetParticles (Particle[] particles, int count) {
			set = new Particle[count];
			System.Array.Copy(particles, set, count);
		}
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}

	public class Font : Object {
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle () {
		}

		public GUIStyle (GUIStyle other) {
			font = other.font;
			fontSize = other.fontSize;
			normal = new GUIStyleState { textColor = other.normal.textColor };
		}
	}

	public class GUISkin {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
	}

	public static class GUI {
		public static int depth;
		public static GUISkin skin = new GUISkin();
		public static Color contentColor = Color.white;
		// What OnGUI drew in the last frame.
		public static readonly List<string> labels = new List<string>();
		public static readonly List<Texture2D> textures = new List<Texture2D>();

		/// <summary>
		/// Groups do nothing in this stub. In Unity, BeginGroup shifts and clips everything drawn
		/// until EndGroup, but here positions have no effect.
		/// </summary>
		public static void BeginGroup (Rect position) {
		}

		public static void EndGroup () {
		}

		/// <summary>
		/// Label only records its text and ignores the Rect, while Unity draws the text at that
		/// position. DrawTexture likewise only records the texture.
		/// </summary>
		public static void Label (Rect position, string text) {
			labels.Add(text);
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			textures.Add(image);
		}
	}
}
