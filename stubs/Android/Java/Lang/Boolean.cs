// Stand-in of Java.Lang.Boolean (Mono.Android): a boxed boolean as returned by reflective calls.
namespace Java.Lang
{
    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        public override string ToString() => _value ? "true" : "false";
    }
}
