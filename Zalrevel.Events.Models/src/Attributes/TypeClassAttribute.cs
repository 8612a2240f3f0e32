/*
 * Carries one Type so that an enum member can name the class it stands for.
 */
using System;

namespace Zalrevel.Events.Models.Attributes
{
    public class TypeClassAttribute : Attribute
    {
        public TypeClassAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
