using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using NLog;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.ServerGateway;
using Osprey.Common.ServerGateway.Interfaces;

namespace Osprey.Common.ServerGateway
{
    /// <summary>
    /// Maintains information on the meter and what data has been 
    /// downloaded. 
    /// </summary>
    public abstract class MeterClientBase : IMeterClient
    {
        private String _serialNumber;
        private byte[] _Buffer = null;
        private int _Id;
        /// <summary>
        /// The service provider ID for this meter.
        /// </summary>
        private int _ServiceProviderId = 0;
        private MeterTypeEnum _Type;
        private MeterDownloadState _DownloadState;
        private bool _MoreDataAvailable;
        private bool _Terminate;
        private bool _RetainInEventQueueOnScheduledDownload;
        // int version of serial number 
        private int _iSerialNumber;
        private MeterClientTypesEnum _type;
#pragma warning disable 1591
        public abstract void Close();

        /// <summary>
        /// Every client starts with its own empty set of high water marks, but the setter can
        /// replace it, including with null.
        /// </summary>
        private HighwaterMarks _HighWater = new HighwaterMarks();
        
        protected MeterClientBase()
        {
            // The buffer starts at 128 bytes, but the setter accepts any array, so callers must
            // not assume that size.
            Buffer = new byte[128];
        }

        /// <summary>
        /// This is the buffer into which data is read from the meter, since 
        /// some meters download an entire byte stream array, we need this 
        /// buffer to hold on to that data. 
        /// </summary>
        public byte[] Buffer
        {
            get { return _Buffer; }
            set { _Buffer = value; }
        }

        /// <summary>
        /// ID of the meter 
        /// </summary>
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public int ServiceProviderId
        {
            get { return _ServiceProviderId; }
            set { _ServiceProviderId = value; }
        }

        /// <summary>
        /// The type of meter it is. 
        /// </summary>
        public MeterTypeEnum Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public MeterDownloadState DownloadState
        {
            get { return _DownloadState; }
            set { _DownloadState = value; }
        }

        public bool MoreDataAvailable
        {
            get { return _MoreDataAvailable; }
            set { _MoreDataAvailable = value; }
        }

        public bool Terminate
        {
            get { return _Terminate; }
            set { _Terminate = value; }
        }

        public bool RetainInEventQueueOnScheduledDownload
        {
            get { return _RetainInEventQueueOnScheduledDownload; }
            set { _RetainInEventQueueOnScheduledDownload = value; }
        }

        /// <summary>
        /// Serial number of the meter as an int. This is a holdover from the old
        /// system. I hate this. I know it is evil, but since the rest of
        /// the software is written with this in mind (in the legacy interface at the 
        /// least), I have to linger with the evil for a little while. 
        /// </summary>
        public int SerialNumberVal
        {
            get { return _iSerialNumber; }
            set { _iSerialNumber = value; }
        }

        /// <summary>
        /// The type of interface this client uses to communicate to the server.
        /// </summary>
        public MeterClientTypesEnum MeterClientInterfaceType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Defines the high water marks for different types of events and interval
        /// readings per meter.
        /// </summary>
        public HighwaterMarks HighWater
        {
            get
            {
                return _HighWater;
            }
            set
            {
                _HighWater = value;
            }
        }

        /// <summary>
        /// Serial number of the meter as a string.
        /// </summary>
        public String SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                // Setting the string serial number also overwrites Type with the type derived from
                // it. Assign SerialNumber before any explicit Type, or that Type is lost.
                // SerialNumberVal is not updated from the string.
                Type = MetersDal.GetMeterTypeFromSerialNumber(value);
            }
        }

        public string DBSerialNumber
        {
            get
            {
                // This is built from SerialNumberVal and Type, not from the SerialNumber string,
                // so it reflects the int value even when the two disagree.
                return GetSerialNumberString(SerialNumberVal, Type);
            }
        }

        public static string GetSerialNumberString(int serialNumber, MeterTypeEnum type)
        {
            return MeterHelper.GetSerialNumberString(serialNumber, type);
        }

        public string SerialNumberShortString
        {
            get
            {
                return MeterHelper.GetSerialNumberShortString(Type, SerialNumberVal);
            }
        }


        public override string ToString()
        {
            // Zero is treated as no serial number yet, so the text falls back to type and Id. For
            // example, Id 42 gives "Meter<{Type}|42>".
            if (SerialNumberVal == 0)
                return $"Meter<{Type}|{Id}>";
            return DBSerialNumber;
        }


#pragma warning restore 1591
    }
}
