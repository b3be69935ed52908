// Stand-in for the Unity engine's Transform (UnityEngine), written for this project from the
// callers in src/: the hierarchy, local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Stores position, rotation and scale relative to the parent and derives world values by
	/// walking up the parent chain, each level applying scale, then rotation, then translation.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();
		private Transform _parent;

		/// <summary>
		/// These are public fields, unlike Unity's properties, so a member such as localPosition.x
		/// can be assigned directly here, which does not compile against Unity.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		#region Hierarchy
		public Transform parent
		{
			get { return _parent; }
			set
			{
				// As in Unity, the world position, rotation and scale are kept.
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentRaw(value);
				rotation = worldRotation;
				position = worldPosition;
				Vector3 parentScale = _parent != null ? _parent.lossyScale : Vector3.one;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		internal void SetParentRaw(Transform p_parent)
		{
			if(_parent != null)
				_parent._children.Remove(this);
			_parent = p_parent;
			if(_parent != null)
				_parent._children.Add(this);
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int p_index)
		{
			return _children[p_index];
		}

		public Transform Find(string p_name)
		{
			Transform current = this;
			foreach(string part in p_name.Split('/'))
			{
				Transform next = null;
				foreach(Transform child in current._children)
				{
					if(child.name == part)
					{
						next = child;
						break;
					}
				}
				if(next == null)
					return null;
				current = next;
			}
			return current;
		}
		#endregion

		#region World space
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return _parent == null ? local : _parent.localToWorldMatrix * local;
			}
		}

		public Vector3 TransformPoint(Vector3 p_point)
		{
			Vector3 inParent = localRotation * Vector3.Scale(localScale, p_point) + localPosition;
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p_point)
		{
			Vector3 inParent = _parent == null ? p_point : _parent.InverseTransformPoint(p_point);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 p_direction)
		{
			return rotation * p_direction;
		}

		public void LookAt(Vector3 p_target)
		{
			LookAt(p_target, Vector3.up);
		}

		public void LookAt(Vector3 p_target, Vector3 p_up)
		{
			Vector3 direction = p_target - position;
			if(direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction, p_up);
		}
		#endregion

		private static float Divide(float p_value, float p_by)
		{
			return p_by == 0 ? 0 : p_value / p_by;
		}
	}
}
