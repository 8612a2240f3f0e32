/*
 * Read-only Json.NET converters that turn JSON for interface-typed properties into chosen concrete
 * classes. ConcreteConverter<T> deserializes the value as T; ConcreteListConverter<T> creates the
 * declared list type and fills it with new T instances populated from each array element. Both
 * report CanWrite as false, so during serialization Json.NET skips them and writes the runtime
 * objects by their own properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils
{
    public class ConcreteConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Accepts any type, because it is only attached to individual properties by attribute,
            // where the target type is already fixed.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                                        JsonSerializer serializer)

        {
            // Reads as T, not as the declared interface, which Json.NET could not instantiate.
            return serializer.Deserialize<T>(reader);
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

    }

    public class ConcreteListConverter<T> : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            var array = JToken.Load(reader);

            Type concreteType = typeof(T);

            // objectType is the declared property type, such as List<IWave>, so the new list
            // accepts T items as long as T implements its element type.
            var list = Activator.CreateInstance(objectType) as IList;
            Type itemType = objectType.GenericTypeArguments[0];
            foreach (JToken r in array)
            {

                {

                    // T is built by its parameterless constructor, and Populate then fills that
                    // instance from the element's properties.
                    var target = Activator.CreateInstance(concreteType);

                    serializer.Populate(r.CreateReader(), target);

                    list.Add(target);

                }

            }

            return list;
        }


        public override bool CanConvert(Type objectType)
        {
            // Only closed List<> types qualify, so arrays or other collection types are not
            // handled by this converter.
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>);

        }

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {

            throw new NotSupportedException();

        }


    }
}
