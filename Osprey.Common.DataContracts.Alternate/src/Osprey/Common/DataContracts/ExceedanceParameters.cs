/*
 * Carries a nullable parameter id and a name. Each raises a change notification through the
 * DataContractBase plumbing only when the new value differs and IsNotifying is true.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Parameters used to record metered exceedance for an instrument (based on data).
    /// </summary>
    [DataContract, Serializable]
    public class ExceedanceParameters : DataContractBase
    {
        private int? parameterId;
        private string parameterName;

        [Display(Name="Id")]
        [DataMember]
        public int? ParameterId
        {
            get { return parameterId; }
            set
            {
                // Comparing first means that assigning the same value, including null over null,
                // raises no notification.
                if (parameterId != value)
                {
                    parameterId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ParameterId);
                    }
                }
            }
        }

        [Display(Name="Name")]
        [DataMember]
        public string ParameterName
        {
            get { return parameterName; }
            set
            {
                // String inequality compares content, so assigning an equal string from another
                // instance is ignored.
                if (parameterName != value)
                {
                    parameterName = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ParameterName);
                    }
                }
            }
        }
    }
}
