// Stand-in of Java.Lang.Reflect.Method (Mono.Android): invokes a method found by Class.GetMethod and
// boxes a boolean result as Java.Lang.Boolean, the way Java reflection does.
using System.Linq;
using System.Reflection;

namespace Java.Lang.Reflect
{
    public sealed class Method : Object
    {
        private readonly MethodInfo _method;

        internal Method(MethodInfo method)
        {
            _method = method;
        }

        public Object Invoke(Object obj, params Object[] args)
        {
            object[] parameters = args?.Cast<object>().ToArray();
            try
            {
                var result = _method.Invoke(obj, parameters);
                return result is bool b ? new Boolean(b) : result as Object;
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                throw exception.InnerException;
            }
        }
    }
}
