// Stand-in for the Unity engine (not rebuilt): the components and assets that the scripts use. What a
// renderer, a sound device or a GUI would do is not rebuilt: they keep the state the scripts set,
// and sounds are printed. The camera and the box colliders do the real picking.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;

		// The inset moved by the transform's x and y taken as fractions of the screen.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		AudioClip _clip;

		// The looping background music: setting it starts it, null stops it.
		public AudioClip clip
		{
			get { return _clip; }
			set
			{
				_clip = value;
				Debug.Log(value ? "music: " + value.name : "music: stopped");
			}
		}

		public void PlayOneShot(AudioClip sound) { Debug.Log("sound: " + sound.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component { }

	// The box is the unit cube in its object's local space.
	public class BoxCollider : Collider { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject o in Engine.SceneObjects)
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (!box) continue;
				Vector3 p = o.transform.InverseTransformPoint(ray.origin), d = o.transform.InverseTransformVector(ray.direction);
				float near = 0, far = float.MaxValue;
				if (Slab(p.x, d.x, ref near, ref far) && Slab(p.y, d.y, ref near, ref far) && Slab(p.z, d.z, ref near, ref far) && near < nearest)
				{
					nearest = near;
					hit.collider = box;
				}
			}
			return hit.collider;
		}

		static bool Slab(float p, float d, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-9f) return p >= -0.5f && p <= 0.5f;
			float t1 = (-0.5f - p) / d, t2 = (0.5f - p) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	// A perspective camera with a 60 degree vertical field of view, looking along its local z.
	public class Camera : Behaviour
	{
		const float tanHalf = 0.57735027f;

		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 d = new Vector3((2 * point.x / Screen.width - 1) * tanHalf * aspect, (2 * point.y / Screen.height - 1) * tanHalf, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((p.x / (p.z * tanHalf * aspect) + 1) * Screen.width / 2, (p.y / (p.z * tanHalf) + 1) * Screen.height / 2, p.z);
		}
	}
}
