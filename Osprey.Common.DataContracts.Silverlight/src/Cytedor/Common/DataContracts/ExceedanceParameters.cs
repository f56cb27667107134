/*
 * Holds an exceedance parameter's id and name as serializable, displayable properties; each setter
 * stores a changed value in its backing field, then raises a change notification for that property
 * only if the base class has notifying on.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Exceedance parameter that raises property change notifications only while IsNotifying is on.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ExceedanceParameters : DataContractBase
    {
        [Display(Name = "Id")]
        [DataMember]
        public int? ParameterId
        {
            get { return parameterId; }
            set
            {
                // Assigning an equal value raises no notification.
                if (parameterId != value)
                {
                    // The field is written before notifying, so listeners that read the property
                    // see the new value.
                    parameterId = value;
                    // With IsNotifying off the value still changes; only the notification is
                    // skipped.
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ParameterId);
                }
            }
        }
        /// <summary>
        /// Nullable, so an id that was never set stays null instead of zero.
        /// </summary>
        int? parameterId;

        [Display(Name = "Name")]
        [DataMember]
        public string ParameterName
        {
            get { return parameterName; }
            set
            {
                // String inequality compares text, so reassigning the same text or null to null is
                // ignored.
                if (parameterName != value)
                {
                    parameterName = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ParameterName);
                }
            }
        }
        string parameterName;
    }

}
