// Stand-in of Java.Util.UUID (Mono.Android). Like Java, two UUIDs are Equal when their values match,
// while == compares the objects themselves.
using System;

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private readonly Guid _value;

        private UUID(Guid value)
        {
            _value = value;
        }

        /// <summary>
        /// Parses the hyphenated 8-4-4-4-12 form; anything else throws, as java.util.UUID does.
        /// </summary>
        public static UUID FromString(string name)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            return new UUID(Guid.ParseExact(name, "d"));
        }

        /// <summary>
        /// Java prints a UUID in lower case.
        /// </summary>
        public override string ToString() => _value.ToString("d");

        public override bool Equals(object obj) => obj is UUID other && other._value == _value;

        public override int GetHashCode() => _value.GetHashCode();
    }
}
