/*
 * Turns a meter point id into instrument text for binding. Convert looks the id up in a
 * MeterPointRegistry and, only when the parameter is the string "Instrument", formats the
 * connected meter's serial number together with a per-index meter description. The result is also
 * written into the meter point's InstrumentDescription, so the object held by the registry is
 * changed as a side effect. The registry is fetched from the Caliburn.Micro IoC container on first
 * use, and the description array is built once per converter instance.
 */
namespace Osprey.Light.Client.Converters
{
    using System;
    using System.Windows.Data;
    using Light.Client.Assets.Resources;
    using Caliburn.Micro;
    using Common.DataContracts;
    using Features.MeterPoints;

    /// <summary>
    /// Converts complex property such as nested meter points into more strings for binding into more simple views.
    /// </summary>
    public class MeterPointExtensionProperties : IValueConverter
    {
        #region Nonpublic Members

        private string[] _meterDescriptions;
        private MeterPointRegistry _meterPointRegistry;

        private static class Property
        {
            public const string Instrument = "Instrument";
        }

        #endregion Nonpublic Members

        #region Public Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed int; anything else throws here.
            var meterPointId = (int)value;

            MeterPoint meterPoint = MeterPointRegistry.FindMeterPointForId(meterPointId);

            // Null is returned for an unknown id or a missing or non-string parameter, and the
            // meter point is left untouched.
            if (meterPoint == null || parameter == null || parameter.GetType() != typeof(string))
            {
                return null;
            }

            var path = parameter as string;
            if (path == Property.Instrument)
            {
                meterPoint.InstrumentDescription = GetInstrumentDescription(meterPoint);
            }
            else
            {
                // Any other path clears the stored description, and the converter then returns
                // null.
                meterPoint.InstrumentDescription = null;
            }

            return meterPoint.InstrumentDescription;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Public overload for callers that already hold the meter; the enum is cast to int and
        /// uses the same bounds-checked lookup.
        /// </summary>
        public string GetInstrumentDescription(Meter meter, MeterIndex meterIndex)
        {
            return string.Format(ApplicationStrings.InstrumentDescriptionFormat, meter.SerialNumber, GetMeterDescription((int)meterIndex));
        }

        #endregion Public Members

        #region Nonpublic Members

        private string GetInstrumentDescription(MeterPoint meterPoint)
        {
            // Null is returned when the meter point has no meter id or the registry has no meter
            // with that id.
            if (meterPoint.MeterId != null)
            {
                Meter meter = MeterPointRegistry.FindMeterForId(meterPoint.MeterId.Value);
                if (meter != null)
                {
                    return string.Format(ApplicationStrings.InstrumentDescriptionFormat, meter.SerialNumber, GetMeterDescription(meterPoint));
                }
            }

            return null;
        }

        private string GetMeterDescription(int meterIndex)
        {
            // Only indexes 0 and 1 map to text; for example index 2 or -1 yields an empty
            // description instead of an exception.
            if (meterIndex < 0 || meterIndex >= MeterDescriptions.Length)
            {
                return string.Empty;
            }

            return MeterDescriptions[meterIndex];
        }

        private string GetMeterDescription(MeterPoint meterPoint)
        {
            return GetMeterDescription(MeterPointRegistry.FindMeterIndexForConnectedMeterPoint(meterPoint));
        }

        private string[] MeterDescriptions
        {
            // Built on first access and reused afterwards.
            get { return _meterDescriptions ?? (_meterDescriptions = new[] { ApplicationStrings.DescriptionForMeterA, ApplicationStrings.DescriptionForMeterB }); }
        }

        private MeterPointRegistry MeterPointRegistry
        {
            // Resolved from the container on the first conversion, not at construction.
            get { return _meterPointRegistry ?? (_meterPointRegistry = IoC.Get<MeterPointRegistry>()); }
        }

        #endregion Nonpublic Members
    }
}
