// Small working replacement for UnityScript.Lang, the UnityScript runtime library: the dynamic
// Array and the UnityRuntimeServices members that the scripts call, working by reflection on
// public members. A member that isn't there fails with MissingMemberException.
using System;
using System.Collections;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public int length
		{
			get { return Count; }
		}
	}

	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			return RuntimeServices.GetProperty(target, name);
		}

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			MethodInfo method = target.GetType().GetMethod(name);
			if (method == null)
			{
				throw new MissingMethodException(target.GetType().FullName, name);
			}
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/**PropagateValueTypeChanges
		* Writes changed value-type copies back, innermost first; a reference type was changed in
		* place, so the chain stops there.
		**/
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (!(change.Value is ValueType))
				{
					break;
				}
				change.Propagate();
			}
		}

		public abstract class ValueTypeChange
		{
			public object Target;
			public object Value;

			internal abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			string member;

			public MemberValueTypeChange(object target, string member, object value)
			{
				Target = target;
				this.member = member;
				Value = value;
			}

			internal override void Propagate()
			{
				RuntimeServices.SetProperty(Target, member, Value);
			}
		}

		public class SliceValueTypeChange : ValueTypeChange
		{
			object index;

			public SliceValueTypeChange(object target, object index, object value)
			{
				Target = target;
				this.index = index;
				Value = value;
			}

			internal override void Propagate()
			{
				RuntimeServices.Indexer(Target).SetValue(Target, Value, new object[] { index });
			}
		}
	}
}
