// Stand-in for the Unity engine's object model base (UnityEngine.Object), attributes and small enums,
// written for this project from the callers in src/: a destroyed object compares equal to null.
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		private string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object p_object)
		{
			return !IsNull(p_object);
		}

		public static bool operator ==(Object p_a, Object p_b)
		{
			bool aNull = IsNull(p_a);
			bool bNull = IsNull(p_b);
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(p_a, p_b);
		}

		public static bool operator !=(Object p_a, Object p_b)
		{
			return !(p_a == p_b);
		}

		public override bool Equals(object p_other)
		{
			Object other = p_other as Object;
			if(p_other != null && other == null)
				return false;
			return this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private static bool IsNull(Object p_object)
		{
			return ReferenceEquals(p_object, null) || p_object._destroyed;
		}

		public static void Destroy(Object p_object)
		{
			Runtime.MarkDestroy(p_object);
		}

		public static Object Instantiate(Object p_original, Vector3 p_position, Quaternion p_rotation)
		{
			return Runtime.Instantiate(p_original, p_position, p_rotation);
		}

		public static Object[] FindObjectsOfType(Type p_type)
		{
			return Runtime.FindObjectsOfType(p_type);
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu path is dropped here; Unity's attribute uses it to list the script in the
		/// editor's Add Component menu.
		/// </summary>
		public AddComponentMenu(string p_menu)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type[] types;

		/// <summary>
		/// Takes a single type only, while Unity's attribute also has constructors for two and
		/// three required types.
		/// </summary>
		public RequireComponent(Type p_type)
		{
			types = new Type[] { p_type };
		}
	}

	public enum Space
	{
		World,
		Self
	}
}
