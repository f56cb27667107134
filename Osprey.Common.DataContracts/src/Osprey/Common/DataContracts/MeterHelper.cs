/*
 * Converts between serial-number strings, which are a three-letter prefix followed by digits, and
 * a meter type with its number. It also derives display names, file names and capability flags
 * from them. Most lookups go through GetMeterTypeAndNumberFromSerialNumber, which parses the
 * numeric tail first and then matches the prefix case-insensitively; the capability checks switch
 * on its result. The formatting methods work the other way, joining a prefix to a zero-padded
 * number. TryReadMeterKeyFile separately parses a binary key file, and no method keeps any state.
 */
using System;
using System.IO;

namespace Osprey.Common.DataContracts
{
    public static class MeterHelper
    {
        /// <summary>
        /// The number is parsed with throwOnError left at true, so a non-numeric tail throws here
        /// even though the type lookup alone would just return Undefined.
        /// </summary>
        public static void DecodeSerialNumber(string serialNumber, out int serialNumberVal, out MeterTypeEnum meterType)
        {
            serialNumberVal = GetMeterSerialNumberVal(serialNumber);
            meterType = GetMeterTypeFromSerialNumber(serialNumber);
        }

        /// <summary>
        /// The type lookup doesn't throw by default, so an unknown prefix or a non-numeric tail
        /// yields Undefined and therefore false.
        /// </summary>
        public static bool IsNextGen(string serialNumber)
        {
            return GetMeterTypeFromSerialNumber(serialNumber) switch
            {
                MeterTypeEnum.ImpedoDuo or MeterTypeEnum.VectoII or MeterTypeEnum.VectoIII or MeterTypeEnum.VectoTransient or MeterTypeEnum.VectoNode => true,
                _ => false,
            };
        }

        /// <summary>
        /// The number is padded to nine digits, so 42 as VectoIII gives "Mon000000042", which is
        /// the 12-character form IsType accepts. VectoII and VectoIII share "Mon", so only the
        /// number threshold in the parser can tell them apart again.
        /// </summary>
        public static string GetSerialNumberString(int serialNumber, MeterTypeEnum type, bool throwOnError = true)
        {
            return type switch
            {
                MeterTypeEnum.Vecto => $"Vec{serialNumber:000000000}",
                MeterTypeEnum.Provo => $"Pro{serialNumber:000000000}",
                MeterTypeEnum.Impedo => $"Imp{serialNumber:000000000}",
                MeterTypeEnum.ImpedoDuo => $"Duo{serialNumber:000000000}",
                MeterTypeEnum.VectoII or MeterTypeEnum.VectoIII => $"Mon{serialNumber:000000000}",
                MeterTypeEnum.VectoTransient => $"Kdu{serialNumber:000000000}",
                MeterTypeEnum.VectoNode => $"Nod{serialNumber:000000000}",
                _ => throwOnError ? throw new Exception("Unhandled meter type: " + type.ToString()) : null,
            };
        }

        /// <summary>
        /// VectoIII counts only above 9999: "Mon000012345" parses as VectoIII (12345 ≥ 2000) and is
        /// true, while "Mon000005000" is false. The second parse runs only when the type is already
        /// VectoIII.
        /// </summary>
        public static bool IsKudu(string serialNumber)
        {
            var type = GetMeterTypeFromSerialNumber(serialNumber);

            return type == MeterTypeEnum.VectoNode || type == MeterTypeEnum.VectoTransient || (type == MeterTypeEnum.VectoIII && GetMeterSerialNumberVal(serialNumber) > 9999);
        }

        // Returns a string with the number padded to four digits
        public static string GetSerialNumberShortString(MeterTypeEnum type, int serialNumberVal, bool throwOnError = true)
        {
            // Wider numbers are written in full, so 7 gives "Mon0007" and 12345 gives "Mon12345".
            // These strings fail IsType's length check, but the parser still reads them.
            return type switch
            {
                MeterTypeEnum.Vecto => $"Vec{serialNumberVal:0000}",
                MeterTypeEnum.Provo => $"Pro{serialNumberVal:0000}",
                MeterTypeEnum.Impedo => $"Imp{serialNumberVal:0000}",
                MeterTypeEnum.ImpedoDuo => $"Duo{serialNumberVal:0000}",
                MeterTypeEnum.VectoII or MeterTypeEnum.VectoIII => $"Mon{serialNumberVal:0000}",
                MeterTypeEnum.VectoTransient => $"Kdu{serialNumberVal:0000}",
                MeterTypeEnum.VectoNode => $"Nod{serialNumberVal:0000}",
                _ => throwOnError ? throw new Exception("Unhandled meter type: " + type.ToString()) : null,
            };
        }

        /// <summary>
        /// The first three characters are skipped and the rest goes to int.TryParse, so
        /// "Vec000000042" gives 42. Substring throws on strings shorter than three characters
        /// regardless of throwOnError, and null fails before any parse.
        /// </summary>
        public static int GetMeterSerialNumberVal(string serialNumber, bool throwOnError = true)
        {
            if (!int.TryParse(serialNumber.Substring(3), out var serialNumberVal))
            {
                if (throwOnError)
                {
                    throw new Exception("Illegal serial number: " + serialNumber);
                }

                // -1 is the failure sentinel that GetMeterTypeAndNumberFromSerialNumber tests for
                // with a negative check.
                return -1;
            }

            return serialNumberVal;
        }

        /// <summary>
        /// Unlike its callees, this method defaults to not throwing. Blank input, or input starting
        /// with the case-sensitive "Unknown", maps to (Undefined, 0) before any parsing.
        /// </summary>
        public static (MeterTypeEnum Type, int Number) GetMeterTypeAndNumberFromSerialNumber(string serialNumber, bool throwOnError = false)
        {
            if (string.IsNullOrWhiteSpace(serialNumber) || serialNumber.StartsWith("Unknown"))
            {
                return (MeterTypeEnum.Undefined, 0);
            }

            var serialNumberVal = GetMeterSerialNumberVal(serialNumber, throwOnError);

            // A negative result covers both the -1 sentinel and a tail that really parses as
            // negative, such as "Vec-5".
            if (serialNumberVal < 0)
            {
                return (MeterTypeEnum.Undefined, 0);
            }

            // Lowercasing lets "MON", "Mon" and "mon" all match. The exception message below
            // therefore shows the lowered text.
            serialNumber = serialNumber.ToLower();

            var type = MeterTypeEnum.Undefined;
            if (serialNumber.StartsWith("nod"))
            {
                type = MeterTypeEnum.VectoNode;
            }
            else if (serialNumber.StartsWith("kdu"))
            {
                type = MeterTypeEnum.VectoTransient;
            }
            else if (serialNumber.StartsWith("vec"))
            {
                type = MeterTypeEnum.Vecto;
            }
            else if (serialNumber.StartsWith("pro"))
            {
                type = MeterTypeEnum.Provo;
            }
            else if (serialNumber.StartsWith("imp"))
            {
                type = MeterTypeEnum.Impedo;
            }
            else if (serialNumber.StartsWith("duo"))
            {
                type = MeterTypeEnum.ImpedoDuo;
            }
            else if (serialNumber.StartsWith("mon"))
            {
                // "Mon" covers two types split by number: "Mon000001999" is VectoII, and
                // "Mon000002000" is VectoIII.
                type = serialNumberVal < 2000 ? MeterTypeEnum.VectoII : MeterTypeEnum.VectoIII;
            }

            // Without throwing, an unknown prefix with a numeric tail such as "Abc000000001"
            // returns (Undefined, 1), not zero.
            if (type == MeterTypeEnum.Undefined && throwOnError)
            {
                throw new Exception("Illegal serial number: " + serialNumber);
            }

            return (type, serialNumberVal);
        }

        /// <summary>
        /// Uses the non-throwing default, so unrecognised serials come back as Undefined.
        /// </summary>
        public static MeterTypeEnum GetMeterTypeFromSerialNumber(string serialNumber)
        {
            return GetMeterTypeAndNumberFromSerialNumber(serialNumber).Type;
        }

        /// <summary>
        /// Expected layout is a BinaryReader length-prefixed string, then an Int32 type, then
        /// exactly 16 or 32 key bytes with nothing after them. The integer is cast to the enum
        /// without checking that it is a defined value.
        /// </summary>
        public static bool TryReadMeterKeyFile(byte[] fileContents, out MeterTypeEnum meterType, out string serialNumber, out byte[] meterKey)
        {
            try
            {
                var stream = new MemoryStream(fileContents);
                using var writer = new BinaryReader(stream);

                serialNumber = writer.ReadString();
                meterType = (MeterTypeEnum)writer.ReadInt32();

                // Comparing the position to the end requires the remaining bytes to be exactly the
                // key length, so trailing data or a short key fails.
                if (stream.Position == stream.Length - 16)
                {
                    meterKey = writer.ReadBytes(16);
                    return true;
                }

                if (stream.Position == stream.Length - 32)
                {
                    meterKey = writer.ReadBytes(32);
                    return true;
                }
            }
            catch
            {
                // Ignore
            }

            // Reached after any read exception, including null contents, or when the remainder is
            // neither 16 nor 32 bytes. Every out parameter is reset so callers never see partial
            // values.
            meterType = MeterTypeEnum.Undefined;
            serialNumber = null;
            meterKey = null;
            return false;
        }

        /// <summary>
        /// Returns the same prefixes the parser accepts, in canonical casing. Undefined always
        /// throws, because there is no throwOnError option here.
        /// </summary>
        public static string GetSerialNumberPrefix(MeterTypeEnum meterType)
        {
            return meterType switch
            {
                MeterTypeEnum.VectoTransient => "Kdu",
                MeterTypeEnum.VectoNode => "Nod",
                MeterTypeEnum.Impedo => "Imp",
                MeterTypeEnum.VectoII or MeterTypeEnum.VectoIII => "Mon",
                MeterTypeEnum.ImpedoDuo => "Duo",
                MeterTypeEnum.Vecto => "Vec",
                MeterTypeEnum.Provo => "Pro",
                _ => throw new Exception("Unhandled type: " + meterType.ToString()),
            };
        }

        /// <summary>
        /// An unrecognised serial becomes Undefined, which the enum overload rejects with an
        /// exception rather than a null.
        /// </summary>
        public static string GetMeterTypeName(string serialnumber)
        {
            return GetMeterTypeName(GetMeterTypeFromSerialNumber(serialnumber));
        }

        public static string GetMeterTypeName(MeterTypeEnum type)
        {
            return type switch
            {
                MeterTypeEnum.Vecto => "Vectograph",
                MeterTypeEnum.Provo => "Provograph",
                MeterTypeEnum.Impedo => "Impedograph",
                MeterTypeEnum.ImpedoDuo => "Impedo Duo",
                MeterTypeEnum.VectoII => "VECTO 2",
                MeterTypeEnum.VectoIII => "VECTO 3",
                MeterTypeEnum.VectoTransient => "VECTO Transient",
                MeterTypeEnum.VectoNode => "VECTO Node",
                _ => throw new Exception("Unhandled meter type: " + type.ToString()),
            };
        }

        /// <summary>
        /// Covers the same eight types as GetMeterTypeName, as lowercase hyphenated names.
        /// </summary>
        public static string GetMeterTypeNameForFiles(MeterTypeEnum type)
        {
            return type switch
            {
                MeterTypeEnum.Vecto => "vectograph",
                MeterTypeEnum.Provo => "provograph",
                MeterTypeEnum.Impedo => "impedograph",
                MeterTypeEnum.ImpedoDuo => "impedo-duo",
                MeterTypeEnum.VectoII => "vecto-2",
                MeterTypeEnum.VectoIII => "vecto-3",
                MeterTypeEnum.VectoTransient => "vecto-transient",
                MeterTypeEnum.VectoNode => "vecto-node",
                _ => throw new Exception("Unhandled meter type: " + type.ToString()),
            };
        }

        /// <summary>
        /// Requires exactly 12 characters, matching the nine-digit form from GetSerialNumberString.
        /// Null yields false because null?.Length is never 12, and "Mon0042" fails on length before
        /// any parse.
        /// </summary>
        public static bool IsType(MeterTypeEnum meterType, string serialNumber)
        {
            return serialNumber?.Length == 12 && GetMeterTypeFromSerialNumber(serialNumber) == meterType && int.TryParse(serialNumber.Substring(3), out _);
        }

        /// <summary>
        /// The abilities object is consulted only for the four "Mon", "Kdu" and "Nod" types; every
        /// other type returns false without reading it.
        /// </summary>
        public static bool HasPtp(string serialNumber, InstrumentAbilities insAbilities)
        {
            var type = GetMeterTypeFromSerialNumber(serialNumber);
            switch (type)
            {
                case MeterTypeEnum.VectoII:
                case MeterTypeEnum.VectoIII:
                case MeterTypeEnum.VectoTransient:
                case MeterTypeEnum.VectoNode:
                    return insAbilities.HasPtp;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the same four types as HasPtp; ImpedoDuo counts as next-gen in IsNextGen but is
        /// excluded here.
        /// </summary>
        public static bool RequiresConfigUpdateAfterAnalogUpdate(string serialNumber)
        {
            var type = GetMeterTypeFromSerialNumber(serialNumber);
            switch (type)
            {
                case MeterTypeEnum.VectoII:
                case MeterTypeEnum.VectoIII:
                case MeterTypeEnum.VectoTransient:
                case MeterTypeEnum.VectoNode:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The prefix is re-derived from the type, so "mon000000042" yields "Mon" and 42. An
        /// unknown prefix throws in GetSerialNumberPrefix.
        /// </summary>
        public static void GetSerialNumberPrefixAndVal(string serialNo, out string prefix, out int number)
        {
            prefix = GetSerialNumberPrefix(GetMeterTypeFromSerialNumber(serialNo));
            number = GetMeterSerialNumberVal(serialNo);
        }

        /// <summary>
        /// Uses the same rule as IsKudu, but parses the serial only once.
        /// </summary>
        public static bool HasFrontendParameters(string serialNumber)
        {
            var (type, num) = GetMeterTypeAndNumberFromSerialNumber(serialNumber);
            return type switch
            {
                MeterTypeEnum.VectoIII => num > 9999,
                MeterTypeEnum.VectoTransient or MeterTypeEnum.VectoNode => true,
                _ => false,
            };
        }

        /// <summary>
        /// Everything other than the two listed types defaults to true, including Undefined from
        /// blank or unrecognised serials.
        /// </summary>
        public static bool HasCurrentSensor(string serialNumber)
        {
            var (type, _) = GetMeterTypeAndNumberFromSerialNumber(serialNumber);
            return type switch
            {
                MeterTypeEnum.VectoTransient or MeterTypeEnum.VectoNode => false,
                _ => true,
            };
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and an empty string is not treated as a default
        /// serial.
        /// </summary>
        public static bool IsDefaultSerial(string serialNumber)
        {
            return serialNumber == null
                   || serialNumber == "Mon100000001" || serialNumber == "Mon100000002" || serialNumber == "Kdu100000001";
        }
    }
}
