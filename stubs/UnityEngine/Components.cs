// Stand-in for Unity's engine: the components and assets that Kitty Cat Care's scripts call. Sounds print when played; nothing is drawn.
// Written from those calls, not Unity's code.
using System;
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine {
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		Material shared;

		public Material material { get { return shared ?? (shared = new Material ()); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public int sortingOrder;
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("sound: " + (clip ? clip.name : gameObject.name));
		}

		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour {
		internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools[name] = value; }
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public bool fixedAngle, isKinematic;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D { }

	public class CircleCollider2D : Collider2D { }

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public int width { get; private set; }
		public int height { get; private set; }

		public void SetPixel (int x, int y, Color color) {
			pixels[(y % height + height) % height * width + (x % width + width) % width] = color;
		}

		/// <summary>
		/// Unlike SetPixel here, this doesn't wrap: coordinates outside the texture throw, where
		/// Unity wraps or clamps them by wrap mode.
		/// </summary>
		public Color GetPixel (int x, int y) { return pixels[y * width + x]; }

		/// <summary>
		/// Fills the area with opaque black instead of copying the screen as Unity does.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY) {
			for (int x = 0; x < source.width; x++)
				for (int y = 0; y < source.height; y++) SetPixel (destX + x, destY + y, new Color (0, 0, 0, 1));
		}

		/// <summary>
		/// Empty here, whereas Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply () { }

		public byte[] EncodeToPNG () {
			PngBuilder png = PngBuilder.Create (width, height, true);
			for (int x = 0; x < width; x++) {
				for (int y = 0; y < height; y++) {
					Color c = GetPixel (x, height - 1 - y);
					png.SetPixel (new Pixel (Byte (c.r), Byte (c.g), Byte (c.b), Byte (c.a), false), x, y);
				}
			}
			return png.Save ();
		}

		static byte Byte (float value) { return (byte)(Mathf.Clamp (value, 0, 1) * 255); }
	}

	public struct WebCamDevice {
		public string name { get; internal set; }
	}

	public class WebCamTexture : Texture {
		internal bool isPlaying;

		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Stand-in camera" } }; } }

		public void Play () { isPlaying = true; }
	}
}
