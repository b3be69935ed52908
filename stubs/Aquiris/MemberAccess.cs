// Working replacement for the studio framework's utilities (com.aquiris.utils), written from this project's callers.
// src/ imports the namespace but calls nothing from it; the internal member lookup below serves the
// replacement's own tweens and timers.
using System;
using System.Reflection;

namespace com.aquiris.utils
{
	// Reads and writes a named field or property, public or not, declared on the target's type or any
	// base type; written values are converted to the member's type (an int 1 to a float alpha).
	internal static class MemberAccess
	{
		private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static bool Exists(object p_target, string p_name)
		{
			return Find(p_target, p_name, true) != null || Find(p_target, p_name, false) != null;
		}

		public static object Get(object p_target, string p_name)
		{
			MemberInfo member = Find(p_target, p_name, true);
			if (member is PropertyInfo)
			{
				return ((PropertyInfo)member).GetValue(p_target, null);
			}
			if (member is FieldInfo)
			{
				return ((FieldInfo)member).GetValue(p_target);
			}
			throw new MissingMemberException(p_target.GetType().Name, p_name);
		}

		public static void Set(object p_target, string p_name, object p_value)
		{
			MemberInfo member = Find(p_target, p_name, false);
			if (member is PropertyInfo)
			{
				PropertyInfo property = (PropertyInfo)member;
				property.SetValue(p_target, Convert(p_value, property.PropertyType), null);
			}
			else if (member is FieldInfo)
			{
				FieldInfo field = (FieldInfo)member;
				field.SetValue(p_target, Convert(p_value, field.FieldType));
			}
			else
			{
				throw new MissingMemberException(p_target.GetType().Name, p_name);
			}
		}

		public static object Convert(object p_value, Type p_type)
		{
			if (p_value == null || p_type.IsInstanceOfType(p_value))
			{
				return p_value;
			}
			return System.Convert.ChangeType(p_value, p_type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// The nearest declaration that can be read (or written): an override that only redefines the
		// getter leaves the setter to the base class's declaration.
		private static MemberInfo Find(object p_target, string p_name, bool p_read)
		{
			for (Type type = p_target.GetType(); type != null; type = type.BaseType)
			{
				PropertyInfo property = type.GetProperty(p_name, FLAGS);
				if (property != null && property.GetIndexParameters().Length == 0
					&& (p_read ? property.GetGetMethod(true) : property.GetSetMethod(true)) != null)
				{
					return property;
				}
				FieldInfo field = type.GetField(p_name, FLAGS);
				if (field != null)
				{
					return field;
				}
			}
			return null;
		}
	}
}
