// Stand-in for Unity's Transform: position, rotation and scale relative to a parent, and the
// parent-child tree. The world pose is the parent's world transform applied to the local
// translate-rotate-scale, all the way up; setting parent keeps the world pose.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// The world scale along this transform's own axes (exact unless a parent's scale skews it).
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				if (parentValue == null)
					return localScale;
				Quaternion toOwnAxes = Quaternion.Inverse(rotation);
				return new Vector3((toOwnAxes * TransformVector(Vector3.right)).x, (toOwnAxes * TransformVector(Vector3.up)).y, (toOwnAxes * TransformVector(Vector3.forward)).z);
			}
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		/// <summary>Setting it keeps the world position, rotation and (as far as it can) scale.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		void SetParent(Transform newParent)
		{
			if (ReferenceEquals(newParent, parentValue) || destroyed)
				return;
			if (!ReferenceEquals(newParent, null) && (newParent.destroyed || newParent.IsChildOf(this)))
			{
				Debug.LogError("Cannot make " + name + " a child of " + newParent.name + ".");
				return;
			}
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;

			parentValue?.children.Remove(this);
			parentValue = newParent;
			newParent?.children.Add(this);

			position = worldPosition;
			rotation = worldRotation;
			Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
			localScale = new Vector3(Ratio(worldScale.x, parentScale.x), Ratio(worldScale.y, parentScale.y), Ratio(worldScale.z, parentScale.z));
			Engine.ActiveStateChanged(gameObject, wasActive);
		}

		static float Ratio(float a, float b) => b == 0 ? 0 : a / b;

		public Transform root => parentValue == null ? this : parentValue.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// The direct child of that name, active or not; "a/b" looks for b under the child a.
		/// </summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(child => child.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);

		/// <summary>True when parent is this transform or one of its ancestors.</summary>
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentValue)
			{
				if (ReferenceEquals(t, parent))
					return true;
			}
			return false;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 s = localScale;
			Vector3 inParent = localRotation * new Vector3(point.x * s.x, point.y * s.y, point.z * s.z) + localPosition;
			return parentValue == null ? inParent : parentValue.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = parentValue == null ? point : parentValue.InverseTransformPoint(point);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition), s = localScale;
			return new Vector3(Ratio(v.x, s.x), Ratio(v.y, s.y), Ratio(v.z, s.z));
		}

		/// <summary>Rotates a direction into world space (scale is not applied), and back.</summary>
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

		/// <summary>
		/// A local vector to world space with rotation and scale but no translation, and back.
		/// </summary>
		internal Vector3 TransformVector(Vector3 vector) => TransformPoint(vector) - TransformPoint(Vector3.zero);
		internal Vector3 InverseTransformVector(Vector3 vector) => InverseTransformPoint(vector) - InverseTransformPoint(Vector3.zero);

		/// <summary>Moves along the transform's own axes, or the world's.</summary>
		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;

		/// <summary>Turns by the euler angles (degrees) about the transform's own axes.</summary>
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		/// <summary>Turns by angle degrees about the world axis through point, moving and rotating.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Transform target) => LookAt(target.position);

		/// <summary>
		/// Turns forward toward the point, with up as close to world up as it can be. Looking at
		/// its own position changes nothing.
		/// </summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 1e-12f)
				rotation = Quaternion.LookRotation(direction, Vector3.up);
		}

		internal override void CopyStateFrom(Component original)
		{
			Transform t = (Transform)original;
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}
}
