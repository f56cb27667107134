/*
 * Holds application-wide settings, a culture id and a fleet password, as a serializable contract
 * whose two properties raise change notifications.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class OspreyConfig : DataContractBase
    {
        private int _cultureId;
        private string _fleetPassword;

        /// <summary>
        /// The display label comes from the OspreyConfig_CurrentCulture key in DataContractStrings.
        /// </summary>
        [Display(Name = "OspreyConfig_CurrentCulture", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int CultureId
        {
            get { return _cultureId; }
            set
            {
                // Unlike the other contracts here, both setters call NotifyOfPropertyChange
                // without first testing IsNotifying, so any such gating is left to
                // DataContractBase.
                if (_cultureId != value)
                {
                    _cultureId = value;
                    NotifyOfPropertyChange(() => CultureId);
                }
            }
        }

        [DataMember]
        public string FleetPassword
        {
            get { return _fleetPassword; }
            set
            {
                if (_fleetPassword != value)
                {
                    _fleetPassword = value;
                    NotifyOfPropertyChange(() => FleetPassword);
                }
            }
        }
    }
}
