/*
 * Serializable system event record holding an insert time, a message, a type and a severity, each
 * exposed as a [DataMember] property over a private field. Every setter assigns only when the new
 * value differs from the current one. After assigning, it raises a change notification through
 * DataContractBase, but only while IsNotifying is on. So setting an equal value, or setting any
 * value while notifications are off, raises nothing.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class EosSystemEvent: DataContractBase
    {
        #region Variables

        private DateTime _insertTime;
        private string _message;
        private int _type;
        private int _severity;

        #endregion
        #region Properties

        [DataMember]
        public DateTime InsertTime
        {
            get { return _insertTime; }
            set
            {
                // Compares before assigning, so writing the same time again stores nothing and
                // notifies no one.
                if (_insertTime != value)
                {
                    _insertTime = value;
                    // The lambda names the public property, so the name reported is the one
                    // bindings listen for.
                    if (IsNotifying) NotifyOfPropertyChange(() => InsertTime);
                }
            }
        }


        [DataMember]
        public string Message
        {
            get { return _message; }
            set
            {
                // The != on strings compares text, so an equal message in a different string
                // instance counts as no change. Changing between null and empty does count as a
                // change.
                if (_message != value)
                {
                    _message = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Message);
                }
            }
        }
            
        [DataMember]
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    // Type and Severity are plain ints with no range check, so any value is stored
                    // as given.
                    if (IsNotifying) NotifyOfPropertyChange(() => Type);
                }
            }
        }

        [DataMember]
        public int Severity
        {
            get { return _severity; }
            set
            {
                if (_severity != value)
                {
                    _severity = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Severity);
                }
            }
        }
        
        #endregion
    }
}
