/*
 * Holds the memory-location values gathered for one virtual recorder, plus the outcome of an
 * attempt to decode them. IsComplete can be set directly or by a successful SetDecoded. IsCorrupt
 * combines it with the decode flags, and the decoder uses that to tell error records apart from
 * records that are still waiting for data.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ProvoGraphLib.Raw
{
    public class ProvoGraphRawRecord
    {
        #region --- fields ---------

        private ProvoGraphVirtualRecorder _virtualRecorder;
        /// <summary>
        /// Replaced by the constructor's list when one is given; otherwise each instance starts
        /// with its own empty list.
        /// </summary>
        public List<int> Data = new List<int>();
        public bool IsComplete;

        // SetDecoded() will set these fields after a decode attempt
        private bool _decodeAttempted;
        private bool _decodedSucceeded;
        #endregion

        #region --- functions ------

        /// <summary>
        /// Constructor
        /// </summary>
        public ProvoGraphRawRecord(ProvoGraphVirtualRecorder virtualRecorder, List<int> data = null)
        {
            _virtualRecorder = virtualRecorder;
            if (data != null)
            {
                Data = data;
            }
        }


        public ProvoGraphVirtualRecorder VirtualRecorder
        {
            get
            {
                return this._virtualRecorder;
            }
        }

        /// <summary>
        /// A record is only corrupt when it is complete and its decode attempt failed
        /// </summary>
        public bool IsCorrupt
        {
            get
            {
                // For example, an incomplete record whose decode failed is not corrupt, so the
                // decoder keeps it as a partial record instead of counting an error.
                return IsComplete && _decodeAttempted && !_decodedSucceeded;
            }
        }

        public bool DecodeAttempted
        {
            get
            {
                return _decodeAttempted;
            }
        }

        public bool DecodeSucceeded
        {
            get
            {
                return _decodedSucceeded;
            }
        }

        /// <summary>
        /// A success also marks the record complete; a failure leaves IsComplete as it was, so a
        /// failed decode of an incomplete record never makes it corrupt.
        /// </summary>
        public void SetDecoded(bool succeeded)
        {
            if (succeeded)
            {
                IsComplete = true;
            }

            _decodeAttempted = true;
            _decodedSucceeded = succeeded;
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            // Each value goes on its own line, so the text spans three lines.
            strb.AppendLine(string.Format("VirtualRecorder={0}, ", VirtualRecorder));
            strb.AppendLine(string.Format("IsComplete={0}, ", IsComplete));
            strb.AppendLine(string.Format("Data.Count={0}", Data.Count));

            return strb.ToString();
        }

        #endregion
    }
}
