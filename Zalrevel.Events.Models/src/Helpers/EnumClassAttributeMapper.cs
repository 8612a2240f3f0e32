/*
 * Finds the enum member whose TypeClass attribute points to type T. It does this by rebuilding a
 * member-to-class dictionary through reflection on every call, so each new Event<T> repeats the
 * work.
 */
using System;
using System.Linq;
using Zalrevel.Events.Models.Attributes;

namespace Zalrevel.Events.Models.Helpers
{
    public static class EnumClassAttributeMapper
    {
        public static E GetEnumValue<T, E>() where E : struct, IConvertible
        {  
            try
            {
                var propInfo = from e in Enum.GetNames(typeof(E))
                    let memberInfo = typeof(E).GetField(e)
                    select memberInfo;
                
                // A member without TypeClass maps to null and is passed over.
                var dict = propInfo.ToDictionary(kv => (E) kv.GetRawConstantValue(), kv => kv.GetCustomAttributes(typeof(TypeClassAttribute), true).Select(x => (TypeClassAttribute) x).FirstOrDefault()?.Type);
                
                // A member matches when its class has T's simple name, ignoring namespace, or when
                // T derives from that class. Single throws InvalidOperationException if no member
                // matches or if more than one does.
                var typedEvent = dict.Single(x => x.Value != null && (x.Value.Name == typeof(T).Name || typeof(T).IsSubclassOf(x.Value)));
                return typedEvent.Key;
            }
            catch (InvalidOperationException exception)
            {
                // The lookup failure is rethrown as NotImplementedException, with the original
                // exception attached as the inner exception.
                throw new NotImplementedException("Check that the event type enum is mapped against the event type class.", exception);
            }
        }
    }
}
