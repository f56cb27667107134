/*
 * Shared System.Text.Json helpers for DuoData, plus the parser for method-call payloads, which
 * finds a method on IMeterGatewayServiceContract by name and deserializes each argument to that
 * method's parameter type.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Pro.Transcoder
{
    static class TranscoderProtocol
    {
        internal static DuoData ReadDuoData(byte[] buffer, int bufferLength)
        {
            // Fields are included and NaN or Infinity are accepted as named literals; WriteDuoData
            // uses identical options, so its output parses with this method.
            return JsonSerializer.Deserialize<DuoData>(new MemoryStream(buffer, 0, bufferLength), new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals, Converters = { DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance } });
        }
 
        internal static void WriteDuoData(DuoData duoData, NetworkStream stream)
        {
            JsonSerializer.Serialize(stream, duoData, new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals, Converters = { DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance } });
        }

        internal static (string methodName, object[] args) GetMethodCall(byte[] buffer, int totalBytes)
        {
            // Payload layout: Int32 name length, UTF-8 name, then for each parameter an Int32
            // length and that many JSON bytes. For the name "Foo", the name spans bytes 4 to 6 and
            // the first parameter length starts at byte 7.
            var methodCallLength = BitConverter.ToInt32(buffer, 0);
            var methodName = Encoding.UTF8.GetString(buffer, 4, methodCallLength);
            
            var method = typeof(IMeterGatewayServiceContract)
                             .GetMethod(methodName) ??
                         typeof(IMeterGatewayServiceContract).GetInterfaces().SelectMany(x => x.GetMethods())
                                                             .First(x => x.Name == methodName);
            var paramTypes = method.GetParameters().Select(x => x.ParameterType).ToArray();
            var paramValues = new object[paramTypes.Length];
            var pos = methodCallLength + 4;

            // GetEnvironmentVariable/SetEnvironmentVariable take their second parameter as a string
            if (methodName == "GetEnvironmentVariable" || methodName == "SetEnvironmentVariable")
            {
                paramTypes[1] = typeof(string);
            }           

            for (var i = 0; i < paramValues.Length; i++)
            {
                methodCallLength = BitConverter.ToInt32(buffer, pos);
                pos += 4;
                // The MemoryStream wraps the shared buffer without copying; these options carry no
                // custom converters, unlike the DuoData helpers.
                var ms = new MemoryStream(buffer, pos, methodCallLength);
                pos += methodCallLength;
                try
                {
                    paramValues[i] = JsonSerializer.Deserialize(ms, paramTypes[i], new JsonSerializerOptions
                    {
                        IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
                    });
                }
                catch (JsonException ex)
                {
                    // When a string parameter holds a non-string JSON token, the value becomes the
                    // text between the first two single quotes of the inner exception message;
                    // other failures propagate.
                    if (paramTypes[i] == typeof(string) && ex.InnerException != null && ex.InnerException.Message.Contains("Cannot get the value of a token type '") && ex.InnerException.Message.Contains("' as a string"))
                    {
                        paramValues[i] = ex.InnerException.Message.Split('\'')[1];
                    }
                    else throw;
                }
            }

            return (methodName, paramValues);
        }
    }
}
