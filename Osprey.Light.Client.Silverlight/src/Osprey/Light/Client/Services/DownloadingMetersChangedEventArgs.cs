namespace Osprey.Light.Client.Services
{
    using System;

    public class DownloadingMetersChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadingMetersChangedEventArgs"/> class.
        /// </summary>
        /// <param name="meterSerialNumber">The meter serial number.</param>
        public DownloadingMetersChangedEventArgs(string meterSerialNumber)
        {
            // Stored as given without validation, so handlers may receive a null or empty serial
            // number.
            this.MeterSerialNumber = meterSerialNumber;
        }

        /// <summary>
        /// Gets or sets the meter serial number.
        /// </summary>
        public string MeterSerialNumber { get; set; }
    }
}
