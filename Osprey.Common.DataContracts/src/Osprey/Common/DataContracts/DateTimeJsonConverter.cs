/*
 * Converts DateTime to and from a bare JSON number of ticks, so the value's Kind is not kept.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

public class DateTimeJsonConverter : JsonConverter<DateTime>
{
    public static DateTimeJsonConverter Instance = new();
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // If the token is not an integer that fits a long, value stays 0 and the result is
        // DateTime.MinValue.
        reader.TryGetInt64(out var value);
        return new DateTime(value);
    }

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value.Ticks);
    }
}
