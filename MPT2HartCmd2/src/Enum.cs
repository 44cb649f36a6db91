using System;
using System.ComponentModel;
using System.Reflection;

namespace MPT2HartCmd2
{
	public sealed class Enum
	{
		/// <summary>
		/// A custom way for using Description Attribute
		/// </summary>
		/// <param name="value">Any <see cref="System.Enum"/></param>
		/// <returns>The text from the Description Attribute</returns>
		public static String GetDescription(System.Enum value)
		{
			// A combined or undefined value has no matching field, so fi is null and the plain
			// name or number is returned.
			var fi = value.GetType().GetField(value.ToString());

			if(fi != null)
			{
				var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
				if(attributes.Length > 0)
					return attributes[0].Description;
				else
					return value.ToString();
			}
			return value.ToString();
		}


		public static object Parse(System.Type enumType, string value)
		{
			return Parse(enumType, value, false);
		}

		/// <summary>
		/// Descriptions are tried before names, so when text matches one member's description and
		/// another member's name, the description wins. If nothing matches, Enum.Parse throws for
		/// unknown text.
		/// </summary>
		public static object Parse(System.Type enumType, string value, bool ignoreCase)
		{
			if(ignoreCase)
				value = value.ToLower();
			foreach(System.Enum val in System.Enum.GetValues(enumType))
			{
				string description = GetDescription(val);
				if(ignoreCase)
					description = description.ToLower();
				if(description == value)
					return val;
			}
			return System.Enum.Parse(enumType, value, ignoreCase);
		}
	}
}
