using System.Text;

namespace ProvoGraphLib.RecordTypes
{
    /// <summary>
    /// Identification and status values read from an instrument: its id, hardware and code version
    /// bytes, and the Xilinx and U2 status flags. Every setter is internal, so code outside the
    /// library can read these values but only the library can fill them. Each property is a plain
    /// wrapper around its backing field, with no checks on the values.
    /// </summary>
    public class ProvoGraphBasicInfo
    {
        #region --- fields ---------

        private ushort _instrumentId;
        private byte _hardwareVersion;
        private byte _u1CodeVersion;
        private bool _xilinxOK;
        private byte _xilinxStatus;
        private bool _u2Reset;

        #endregion

        #region --- functions ------

        /// <summary>
        /// A ushort, so ids range from 0 to 65535.
        /// </summary>
        public ushort InstrumentId
        {
            get
            {
                return _instrumentId;
            }
            // Internal, so a caller outside the assembly cannot change the id after the library
            // has set it.
            internal set
            {
                this._instrumentId = value;
            }
        }

        public byte HardwareVersion
        {
            get
            {
                return _hardwareVersion;
            }
            internal set
            {
                this._hardwareVersion = value;
            }
        }

        public byte U1CodeVersion
        {
            get
            {
                return _u1CodeVersion;
            }
            internal set
            {
                this._u1CodeVersion = value;
            }
        }

        public bool XilinxOK
        {
            get
            {
                return _xilinxOK;
            }
            internal set
            {
                this._xilinxOK = value;
            }
        }

        public byte XilinxStatus
        {
            get
            {
                return _xilinxStatus;
            }
            internal set
            {
                this._xilinxStatus = value;
            }
        }

        public bool U2Reset
        {
            get
            {
                return _u2Reset;
            }
            internal set
            {
                this._u2Reset = value;
            }
        }

        /// <summary>
        /// Prints one labelled line per property, in declaration order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("InstrumentId    : {0}", InstrumentId));
            strb.AppendLine(string.Format("HardwareVersion : {0}", HardwareVersion));
            strb.AppendLine(string.Format("U1CodeVersion   : {0}", U1CodeVersion));
            strb.AppendLine(string.Format("XilinxOK        : {0}", XilinxOK));
            strb.AppendLine(string.Format("XilinxStatus    : {0}", XilinxStatus));
            strb.AppendLine(string.Format("U2Reset         : {0}", U2Reset));

            return strb.ToString();
        }

        #endregion
    }
}
