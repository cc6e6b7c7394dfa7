// Stand-in for Unity's Camera: its settings, Camera.main, and real projection between the world
// and screen pixels (origin bottom-left, Screen.width x Screen.height), perspective by the
// vertical field of view or orthographic by half the view height. Only the camera transform's
// position and rotation count. Rendering is not rebuilt: Render fills the target texture with
// the background color.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderTexture targetTexture { get; set; }

		/// <summary>Width over height of the screen.</summary>
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The first enabled camera tagged "MainCamera" on an active object, or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
				{
					Camera camera = c as Camera;
					if (camera != null && !camera.destroyed && camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		/// <summary>Takes the other camera's settings, and its position, rotation and layer.</summary>
		public void CopyFrom(Camera other)
		{
			CopySettings(other);
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
			gameObject.layer = other.gameObject.layer;
		}

		void CopySettings(Camera other)
		{
			fieldOfView = other.fieldOfView;
			orthographic = other.orthographic;
			orthographicSize = other.orthographicSize;
			nearClipPlane = other.nearClipPlane;
			cullingMask = other.cullingMask;
			backgroundColor = other.backgroundColor;
			depthTextureMode = other.depthTextureMode;
			targetTexture = other.targetTexture;
		}

		internal override void CopyStateFrom(Component original) => CopySettings((Camera)original);

		/// <summary>Fills the target texture (if any) with the background color.</summary>
		public void Render() => targetTexture?.Fill(backgroundColor);

		/// <summary>
		/// Screen pixels of a world point; z is its distance in front of the camera along its
		/// forward axis.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfViewHeight(v.z);
			float ndcX = v.x / (halfHeight * aspect);
			float ndcY = v.y / halfHeight;
			return new Vector3((ndcX + 1f) * 0.5f * Screen.width, (ndcY + 1f) * 0.5f * Screen.height, v.z);
		}

		/// <summary>
		/// The ray from the near clip plane through that screen pixel (its z is ignored), for an
		/// orthographic camera (the UI's): straight along the camera's forward axis.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float ndcX = position.x / Screen.width * 2f - 1f;
			float ndcY = position.y / Screen.height * 2f - 1f;
			Quaternion rotation = transform.rotation;
			Vector3 local = new Vector3(ndcX * orthographicSize * aspect, ndcY * orthographicSize, nearClipPlane);
			return new Ray(transform.position + rotation * local, rotation * Vector3.forward);
		}

		/// <summary>Half the height of the view at that depth.</summary>
		float HalfViewHeight(float depthAlongForward) => orthographic ? orthographicSize : depthAlongForward * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
	}
}
