/*
 * Data contract naming an exceedance parameter by a nullable id and a name. Both properties
 * inherit change notification from DataContractBase and carry Display labels ("Id", "Name") for
 * user interfaces. Each setter stores and notifies only when the value actually changes, and only
 * notifies while IsNotifying is on.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class ExceedanceParameters : DataContractBase
    {
        #region Properties

        private int? parameterId;
        [Display(Name =  "Id")]
        [DataMember]
        public int? ParameterId
        {
            get { return parameterId; }
            set      
            {
                // For int?, != is a lifted comparison: null against null counts as equal (no
                // notification), while null against 0 counts as a change.
                if (parameterId != value)
                {
                    parameterId = value;                    
                    if (IsNotifying) NotifyOfPropertyChange(() => ParameterId);
                }
            }
        }
        private string parameterName;       
        /// <summary>
        /// Strings are compared by text, so re-assigning an equal name raises no notification.
        /// </summary>
        [Display(Name = "Name")]
        [DataMember]
        public string ParameterName
        {
            get { return parameterName; }
            set 
            {
                if (parameterName != value)
                {
                    parameterName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ParameterName);
                }
            }
        }
       
        #endregion
    }
}
