using Newtonsoft.Json;
using System;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Internals
{
    /// <summary>
    /// Represents raw json string.
    /// </summary>
    public class RawJson
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RawJson"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public RawJson(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Converts raw json string.
    /// </summary>
    /// <seealso cref="Newtonsoft.Json.JsonConverter" />
    internal class RawJsonConverter : JsonConverter
    {
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>
        ///   <c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvert(Type objectType)
        {
            // Accepts only string members; the converter is attached per property through the
            // JsonConverter attribute.
            return objectType == typeof(string);
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="RawJsonConverter"/> can read.
        /// </summary>
        public override bool CanRead => false;

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException"></exception>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Never called on deserialization because CanRead is false, so Json.NET reads such
            // values with its default handling.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The string is written verbatim, without quotes or escaping, so it must already be
            // valid JSON: the value {"a":1} comes out as an object, not as the string "{\"a\":1}".
            writer.WriteRawValue((string)value);
        }
    }
}
