using System;
using System.Reflection;

namespace LorvonorCore
{
	/// <summary>
	/// Allows to annotate enum members with an EnumEntryLabelAttribute and retrieve these labels for a specific enum value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class EnumEntryLabelAttribute : Attribute
	{
		/// <summary>
		/// The label that describes the enum member in user friendly language.
		/// </summary>
		public readonly string Label;
		
		/// <summary>
		/// Initializes a new instance of the EnumEntryLabelAttribute class.
		/// </summary>
		public EnumEntryLabelAttribute()
		{
			// With the parameterless constructor the label is an empty string, not null.
			this.Label = string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the EnumEntryLabelAttribute class.
		/// </summary>
		public EnumEntryLabelAttribute(string label)
		{
			this.Label = label;
		}
	}

	/// <summary>
	/// Helper class to get to the Attribute of an enum value
	/// </summary>
	public static class EnumAttributeExtractor
	{
		/// <summary>
		/// Retrieves the user friendly label from the EnumEntryLabelAttribute attached to an enum member.
		/// If none exists, null gets returned.
		/// </summary>
		public static string GetEnumEntryLabel(this Enum enumValue)
		{
			EnumEntryLabelAttribute eea = GetEnumEntryAttribute(enumValue, typeof(EnumEntryLabelAttribute)) as EnumEntryLabelAttribute;
			
			if (eea != null)
			{
				return eea.Label;
			}
			return null;
		}

		/// <summary>
		/// Looks the member up by the value's ToString name. A combined flags value or an undefined
		/// number gives a name with no matching member, so the result is null.
		/// </summary>
		public static object GetEnumEntryAttribute(Enum enumValue, Type attributeType)
		{
			return GetEnumEntryAttribute(enumValue.GetType(), enumValue.ToString(), attributeType);
		}

		public static object GetEnumEntryAttribute(Type enumType, string enumName, Type attributeType)
		{
			MemberInfo[] memberInfo = enumType.GetMember(enumName);
			// Anything but exactly one member, or exactly one attribute of the given type, gives
			// null.
			if (memberInfo != null && memberInfo.Length == 1)
			{
				object[] attributes = memberInfo[0].GetCustomAttributes(attributeType, false);
				if (attributes != null && attributes.Length == 1)
				{
					return attributes[0];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns every attribute on the member. Null means the member was not found; an empty
		/// array means it has no attributes.
		/// </summary>
		public static object[] GetEnumEntryAttributes(Enum enumValue)
		{
			MemberInfo[] memberInfo = enumValue.GetType().GetMember(enumValue.ToString());
			if (memberInfo != null && memberInfo.Length == 1)
			{
				object[] attributes = memberInfo[0].GetCustomAttributes(false);
				return attributes;
			}
			return null;
		}
	}
}
