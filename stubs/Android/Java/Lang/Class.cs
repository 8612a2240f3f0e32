// Stand-in of Java.Lang.Class (Mono.Android): reflection over the stand-in's own .NET types, so that
// hidden Android methods (BluetoothGatt.refresh, BluetoothDevice.removeBond) can be looked up by name.
using System;
using System.Linq;
using System.Reflection;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private readonly Type _type;

        internal Class(Type type)
        {
            _type = type;
        }

        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            var count = parameterTypes?.Length ?? 0;
            for (var type = _type; type != null; type = type.BaseType)
            {
                var method = type
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                if (method != null)
                {
                    return new Reflect.Method(method);
                }
            }

            throw new MissingMethodException(_type.FullName, name);
        }

        public override string ToString() => "class " + _type.FullName;
    }
}
