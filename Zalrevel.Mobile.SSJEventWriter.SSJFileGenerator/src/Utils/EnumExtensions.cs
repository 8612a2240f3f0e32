/*
 * Extension that returns the DescriptionAttribute text of an enum value, or an empty string when
 * its member has none. The member is looked up by the name that ToString gives.
 */
using System;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the Description attribute of an enum
        /// </summary>
        public static string StringValue(this Enum val)
        {
            var attributes = (System.ComponentModel.DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            return attributes.Length > 0
                ? attributes[0].Description
                : string.Empty;
        }
    }
}
