/*
 * Maps enum values to and from the text of their Description attributes by reflection, falling
 * back to the member name when no description exists; because this class is itself called Enum,
 * the framework type is written in full as System.Enum throughout.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace CommonHartCmd
{
    public sealed class Enum
    {
        public Enum() { }

        public static string GetDescription(System.Enum value)
        {
            // GetField returns null when the value matches no single named member, as with an
            // undefined number or combined flags, so ToString is used instead.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi != null)
            {
                DescriptionAttribute[] descriptionAtrr = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (descriptionAtrr.Length > 0)
                {
                    return descriptionAtrr[0].Description;
                }
                else
                {
                    return value.ToString();
                }
            }
            else
            {
                return value.ToString();
            }
        }

        public static object Parse(Type enumType, string value)
        {
            return Parse(enumType, value, false);
        }

        public static object Parse(Type enumType, string value, bool ignoreCase)
        {
            if (ignoreCase)
            {
                value = value.ToLower();
            }
            // Descriptions are compared before names, so a description equal to another member's
            // name wins over that name.
            foreach (System.Enum fieldValue in System.Enum.GetValues(enumType))
            {
                string description = GetDescription(fieldValue);
                if (ignoreCase)
                {
                    description = description.ToLower();
                }
                if (description == value)
                {
                    return fieldValue;
                }
            }
            // Reached only when no description matches; System.Enum.Parse then accepts a member
            // name or number and throws ArgumentException for anything else.
            return System.Enum.Parse(enumType, value, ignoreCase);
        }
    }
}
