/*
 * Reflection helpers that find the assembly of a caller's runtime type and lazily list an
 * assembly's types carrying an attribute of type T, each paired with that attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace Zalrevel.Helpers
{
    [SuppressMessage("ReSharper", "UnusedType.Global")]
    [SuppressMessage("ReSharper", "BadParensLineBreaks")]
    public static class AssemblyHelper
    {
        public static Assembly GetAssemblyOf<T>(T caller)
        {
            return caller.GetType().Assembly;
        }

        public static IEnumerable<(T, Type)> GetTypesWithAttribute<T>(this Assembly assembly)
        {
            var assemblyTypes = assembly.GetTypes();

            foreach (var type in assemblyTypes)
            {
                // Inherited attributes count, and when several match only the first one is paired
                // with the type.
                var attribute = type.GetCustomAttributes(typeof(T), true).FirstOrDefault();
                if (!(attribute is T collect))
                    continue;

                yield return (collect, type);
            }
        }
    }
}
