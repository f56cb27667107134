/*
 * Acts as a one-way WPF value converter that turns a meter point id into a display string chosen
 * by the converter parameter: an instrument description, or an HMI address with an https or http
 * scheme. Each conversion looks up the meter point in a MeterPointRegistry resolved from the IoC
 * container on first use, then finds its meter. It writes the computed string back onto the meter
 * point and returns it. Description texts are read from the application strings once and cached.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;

namespace Osprey.Light.Client.Converters
{
    public class MeterPointExtensionProperties : IValueConverter
    {
        private string[] _meterDescriptions;
        private MeterPointRegistry _meterPointRegistry;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes value as an int, so the bound value must be an int id, and a null value
            // throws here.
            var meterPoint = MeterPointRegistry.FindMeterPointForId((int) value);

            // Only an exact, case-sensitive match against the Property names yields a result; any
            // other string clears InstrumentDescription and returns null.
            if (meterPoint != null && parameter != null && parameter.GetType() == typeof (string))
            {
                switch (parameter as string)
                {
                    case Property.Instrument:
                        meterPoint.InstrumentDescription = GetInstrumentDescription(meterPoint);
                        return meterPoint.InstrumentDescription;
                    case Property.HMINavigate:
                        meterPoint.HMINavigateUrl = GetHMINavigateUrl(meterPoint);
                        return meterPoint.HMINavigateUrl;
                    case Property.HMIHttpNavigate:
                        meterPoint.HMIHttpNavigateUrl = GetHMINavigateUrl(meterPoint, false);
                        return meterPoint.HMIHttpNavigateUrl;
                    default:
                        meterPoint.InstrumentDescription = null;
                        return meterPoint.InstrumentDescription;
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public string GetInstrumentDescription(Meter meter, MeterIndex meterIndex)
        {
            return string.Format(ApplicationStrings.InstrumentDescriptionFormat, meter.SerialNumber, GetMeterDescription((int) meterIndex));
        }

        private string GetInstrumentDescription(MeterPoint meterPoint)
        {
            if (meterPoint.MeterId.HasValue)
            {
                var meter = MeterPointRegistry.FindMeterForId(meterPoint.MeterId.Value);
                if (meter != null)
                    return string.Format(ApplicationStrings.InstrumentDescriptionFormat, meter.SerialNumber, GetMeterDescription(meterPoint));
            }

            return null;
        }

        private string GetHMINavigateUrl(MeterPoint meterPoint, bool useHttps = true)
        {
            if (meterPoint.MeterId.HasValue)
            {
                var meter = MeterPointRegistry.FindMeterForId(meterPoint.MeterId.Value);
                if (meter?.TransportParameter != null && meter.TransportParameter.Length >= 7)
                {
                    return (useHttps ? "https://" : "http://") + meter.TransportParameter;
                }
            }

            return null;
        }

        private string GetMeterDescription(int meterIndex)
        {
            // Index 0 maps to the meter A text and 1 to the meter B text; any other index, such as
            // -1, yields an empty string rather than an exception.
            return meterIndex >= 0 && meterIndex < MeterDescriptions.Length ? MeterDescriptions[meterIndex] : string.Empty;
        }

        private string GetMeterDescription(MeterPoint meterPoint)
        {
            return GetMeterDescription(MeterPointRegistry.FindMeterIndexForConnectedMeterPoint(meterPoint));
        }

        private string[] MeterDescriptions => _meterDescriptions ?? (_meterDescriptions = new[] {ApplicationStrings.DescriptionForMeterA, ApplicationStrings.DescriptionForMeterB});

        /// <summary>
        /// Resolved on first access, so the container is needed only at the first conversion, not
        /// when XAML creates the converter.
        /// </summary>
        private MeterPointRegistry MeterPointRegistry => _meterPointRegistry ?? (_meterPointRegistry = IoC.Get<MeterPointRegistry>());

        private static class Property
        {
            public const string Instrument = "Instrument";
            public const string HMINavigate = "HMINavigate";
            public const string HMIHttpNavigate = "HMIHttpNavigate";
        }
    }
}
