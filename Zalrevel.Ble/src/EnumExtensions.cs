using System;
using System.ComponentModel;
using System.Reflection;

namespace Zalrevel.Ble
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the member's Description attribute; null for a member without one or a
        /// value with no member.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var member = value.GetType().GetField(value.ToString());
            return member?.GetCustomAttribute<DescriptionAttribute>()?.Description;
        }
    }
}
