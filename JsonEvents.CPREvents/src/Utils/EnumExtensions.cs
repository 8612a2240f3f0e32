using System;
using System.ComponentModel;

namespace JsonEvents.Utils
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The Description text of an enum member, the value written on the wire; a member without
        /// one gives an empty string.
        /// </summary>
        public static string StringValue(this Enum val)
        {
            var attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0
                ? attributes[0].Description
                : string.Empty;
        }
    }
}
