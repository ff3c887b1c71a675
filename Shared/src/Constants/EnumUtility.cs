/*
 * Turns enum members marked with the Description attribute into a value-to-label map, for example
 * keys 0, 1 and 2 with their texts for EnumConflictTypes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Shared.Constants
{
    public class EnumUtility
    {
        public static Dictionary<int, string> GetAllTexts(Type type)
        {
            var result = new Dictionary<int, string>();
            // Members without a Description, such as the hidden value__ field or SingleContact,
            // are skipped.
            foreach (var field in type.GetFields())
            {
                Description description = Attribute.GetCustomAttribute(field, typeof(Description)) as Description;

                if (description != null)
                {
                    // The int cast needs an int-based enum, and a repeated value throws in Add.
                    result.Add((int)field.GetValue(null), description.Text);
                }
            }
            return result;
        }

        public static Dictionary<int, string> GetAllTexts<T>()
        {
            return GetAllTexts(typeof(T));
        }
    }

    class Description : Attribute
    {
        public string Text;

        public Description(string text)
        {
            Text = text;
        }
    }
}
