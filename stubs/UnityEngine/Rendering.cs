// Stand-in for the Unity engine's cameras, renderers, materials, text meshes, particle emitters,
// gizmos and GL (UnityEngine), written for this project from the callers in src/. Not a renderer:
// nothing is drawn; cameras turn screen points into world points and rays, and world points into
// screen points.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;
		public int cullingMask = -1;
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach(Camera camera in allCameras)
				{
					if(camera.tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach(Camera camera in Object.FindObjectsOfType(typeof(Camera)))
				{
					if(camera.enabled)
						cameras.Add(camera);
				}
				return cameras.ToArray();
			}
		}

		// Half the height of the view plane one unit ahead (perspective) or of the view rectangle (orthographic).
		private float HalfHeight
		{
			get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		// The point on the view plane one unit ahead (perspective) or the view rectangle (orthographic).
		private Vector3 ViewPoint(Vector3 p_screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((p_screen.x / Screen.width * 2 - 1) * HalfHeight * aspect, (p_screen.y / Screen.height * 2 - 1) * HalfHeight, 1);
		}

		/// <summary>A screen point in pixels, z the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p_screen)
		{
			Vector3 view = ViewPoint(p_screen);
			Vector3 local = orthographic ? new Vector3(view.x, view.y, p_screen.z) : view * p_screen.z;
			return transform.position + transform.rotation * local;
		}

		/// <summary>A world point in screen pixels, z the distance from the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p_world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p_world - transform.position);
			float scale = orthographic ? 1 : 1 / local.z;
			return new Vector3((local.x * scale / (HalfHeight * Screen.width / Screen.height) + 1) * 0.5f * Screen.width, (local.y * scale / HalfHeight + 1) * 0.5f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p_screen)
		{
			Vector3 view = ViewPoint(p_screen);
			if(orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(view.x, view.y, nearClipPlane), transform.forward);
			return new Ray(transform.position, transform.rotation * view);
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material p_source)
		{
			name = p_source.name;
			color = p_source.color;
			_floats = new Dictionary<string, float>(p_source._floats);
			_textures = new Dictionary<string, Texture>(p_source._textures);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string p_name, float p_value)
		{
			_floats[p_name] = p_value;
		}

		public float GetFloat(string p_name)
		{
			float value;
			return _floats.TryGetValue(p_name, out value) ? value : 0;
		}

		public void SetTexture(string p_name, Texture p_texture)
		{
			_textures[p_name] = p_texture;
		}

		public Texture GetTexture(string p_name)
		{
			Texture texture;
			return _textures.TryGetValue(p_name, out texture) ? texture : null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[System.NonSerialized]
		private bool _ownMaterial;

		/// <summary>As in Unity, the first use gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if(!_ownMaterial)
				{
					sharedMaterial = new Material(sharedMaterial);
					_ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;

		public static void DrawLine(Vector3 p_from, Vector3 p_to)
		{
		}

		public static void DrawWireCube(Vector3 p_center, Vector3 p_size)
		{
		}

		public static void DrawWireSphere(Vector3 p_center, float p_radius)
		{
		}
	}

	public static class GL
	{
		public const int LINES = 1;

		/// <summary>Vertices given since the last Begin, each with the colour then set: kept, not drawn.</summary>
		public static readonly List<Vector3> vertices = new List<Vector3>();
		public static readonly List<UnityEngine.Color> colors = new List<UnityEngine.Color>();
		private static UnityEngine.Color _color = UnityEngine.Color.white;

		public static void Begin(int p_mode)
		{
			vertices.Clear();
			colors.Clear();
		}

		public static void Color(Color p_color)
		{
			_color = p_color;
		}

		public static void Vertex(Vector3 p_vertex)
		{
			vertices.Add(p_vertex);
			colors.Add(_color);
		}

		public static void End()
		{
		}
	}
}
