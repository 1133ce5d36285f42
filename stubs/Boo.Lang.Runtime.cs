// Small working replacement for Boo.Lang.Runtime, the Boo runtime library that UnityScript code
// calls: the RuntimeServices members that the scripts call, working by reflection on public
// fields, properties and indexers. A member that isn't there fails with MissingMemberException.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/**GetSlice
		* Indexes the named member of target, or target itself when the name is empty.
		**/
		public static object GetSlice(object target, string name, object[] args)
		{
			object list = name == string.Empty ? target : GetProperty(target, name);
			return Indexer(list).GetValue(list, args);
		}

		public static void SetProperty(object target, string name, object value)
		{
			FieldInfo field = target.GetType().GetField(name);
			if (field != null)
			{
				field.SetValue(target, value);
				return;
			}
			Property(target, name).SetValue(target, value);
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static bool ToBool(object value)
		{
			return Convert.ToBoolean(value);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}

		internal static object GetProperty(object target, string name)
		{
			FieldInfo field = target.GetType().GetField(name);
			return field != null ? field.GetValue(target) : Property(target, name).GetValue(target);
		}

		internal static PropertyInfo Indexer(object target)
		{
			return Property(target, "Item");
		}

		static PropertyInfo Property(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property == null)
			{
				throw new MissingMemberException(target.GetType().FullName, name);
			}
			return property;
		}
	}
}
