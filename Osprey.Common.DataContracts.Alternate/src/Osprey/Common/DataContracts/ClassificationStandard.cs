using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Standard Voltage Classes available.
    /// </summary>
    [DataContract, Serializable]
    public class ClassificationStandard
    {
        /// <summary>
        /// Gets or sets the standard.
        /// </summary>
        /// <value>The standard.</value>
        [DataMember]
        public ClassificationStandardType Type { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }
    }
}
