/*
 * Wraps a MeterPoint for binding and exposes its fields as properties alongside a configuration
 * view model and monitor groups. Each getter returns null when DTO is null, and each setter writes
 * straight to DTO without raising change notification.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.Configuration
{
	public class MeterPointViewModel : PropertyChangedBase
    {
		public MeterPointViewModel(MeterPoint src, MeterPointConfigViewModel config, IList<MonitorGroupViewModel> monitorGroups)
        {
            // Builds its own MeterPoint and fills it from src through Refresh, so the setters
            // below write to this instance and not to the src reference.
            this.DTO = new MeterPoint();
            this.DTO.Refresh(src);
            this.Configuration = config;
            this.MonitorGroups = monitorGroups;
        }

        public string Name { get { return this.DTO == null ? null : this.DTO.Name; } }

        public string Description
        {
            get { return this.DTO == null ? null : this.DTO.Description; }
            set { this.DTO.Description = value; }
        }

        public int? TopologyId
        {
            get { return this.DTO == null ? (int?)null : this.DTO.TopologyId; }
            // Assigning null throws InvalidOperationException from value.Value; the same applies
            // to SupplyFrequency and VoltageLevel.
            set { this.DTO.TopologyId = value.Value; }
        }

        public SupplyFrequenciesEnum? SupplyFrequency
        {
            get { return this.DTO == null ? (SupplyFrequenciesEnum?)null : this.DTO.SupplyFrequency; }
            set { this.DTO.SupplyFrequency = value.Value; }
        }

        public int? VoltageLevel
        {
            get { return this.DTO == null ? (int?)null : this.DTO.VoltageLevel; }
            set { this.DTO.VoltageLevel = value.Value; }
        }

        public MeterPointConfigViewModel Configuration { get; private set; }

        /// <summary>
        /// Holds the caller's list reference as passed, so later changes to that list show through
        /// here.
        /// </summary>
        public IList<MonitorGroupViewModel> MonitorGroups { get; private set; }

        #region DTO fields

        private MeterPoint DTO { get; set; }

        #endregion
    }
}
