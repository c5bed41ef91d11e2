/*
 * Reads attributes placed on enum members. It finds the member's field by the name ToString gives,
 * then keeps only attributes whose TypeId is exactly the requested type. A missing field gives
 * empty text or null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace PrilaDex.WebAPI.Base.ExtensionMethods
{
	public static class EnumExt
	{
		public static string GetDescription(this Enum value)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());

			// A value with no single declared name, such as a combination or an undefined number,
			// makes ToString return something GetField cannot match, so this branch is taken.
			if (fi == null)
			{
				return string.Empty;
			}

			return (fi.GetCustomAttributes(typeof(DescriptionAttribute))
						.FirstOrDefault(x => (x.TypeId as Type).Equals(typeof(DescriptionAttribute))) as DescriptionAttribute)?.Description ?? string.Empty;
		}

		public static string GetAttributeDescription<T>(this Enum value) where T : DescriptionAttribute
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());

			if (fi == null)
			{
				return string.Empty;
			}

			return (fi.GetCustomAttributes(typeof(T))
						.FirstOrDefault(x => (x.TypeId as Type).Equals(typeof(T))) as T)?.Description ?? string.Empty;
		}

		public static T GetAttribute<T>(this Enum value) where T : Attribute
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());

			if (fi == null)
			{
				return null;
			}

			return fi.GetCustomAttributes(typeof(T))
						.FirstOrDefault(x => (x.TypeId as Type).Equals(typeof(T))) as T;
		}
	}
}
