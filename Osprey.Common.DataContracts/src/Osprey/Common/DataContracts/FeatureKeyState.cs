/*
 * Pairs an InstrumentFeatures value with an on/off flag. Both are plain serialized auto-properties
 * with no change notification.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class FeatureKeyState
    {
        #region Properties

        [DataMember]
        public InstrumentFeatures Feature { get; set; } 

        [DataMember]
        public bool IsEnabled { get; set; }

        #endregion
    }
}
