/*
 * Turns a meter id into a navigation URL built from the meter's TransportParameter, using the
 * meter point registry to look the meter up. The converter parameter picks https or http, and the
 * URL is also written back onto the meter object before it is returned.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.MeterPoints;

namespace Osprey.Light.Client.Converters
{
    public class MeterExtensionProperties : IValueConverter
    {
        static class Property
        {
            public const string HMINavigate = "HMINavigate";
            public const string HMIHttpNavigate = "HMIHttpNavigate";
        }

        private MeterPointRegistry _meterPointRegistry;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int or null. A null id, or an id with no registered meter,
            // gives null.
            var meterId = (int?)value;
            if (!meterId.HasValue)
            {
                return null;
            }

            var meter = MeterPointRegistry.FindMeterForId(meterId.Value);
            if (meter == null)
            {
                return null;
            }

            // An unknown or missing parameter returns null and leaves the meter untouched.
            switch (parameter as string)
            {
                case Property.HMINavigate:
                    meter.HMINavigateUrl = GetHMINavigateUrl(meter);
                    return meter.HMINavigateUrl;
                case Property.HMIHttpNavigate:
                    meter.HMIHttpNavigateUrl = GetHMINavigateUrl(meter, false);
                    return meter.HMIHttpNavigateUrl;
            }

            return null;
        }

        private string GetHMINavigateUrl(Meter meter, bool useHttps = true)
        {
            if (meter != null)
            {
                // TransportParameter becomes the host part only when it has at least seven
                // characters; otherwise the result is null.
                if (meter != null && meter.TransportParameter != null && meter.TransportParameter.Length >= 7)
                {
                    if (useHttps)
                    {
                        return $"https://{meter.TransportParameter}";
                    }
                    return $"http://{meter.TransportParameter}";
                }                
            }
            return null;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Resolved from the Caliburn.Micro container on first use and then cached, so it must be
        /// registered before the first conversion.
        /// </summary>
        MeterPointRegistry MeterPointRegistry { get { return _meterPointRegistry ?? (_meterPointRegistry = Caliburn.Micro.IoC.Get<MeterPointRegistry>()); } }
    }
}
