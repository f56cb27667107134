/*
 * Presents one meter point with its configuration and monitor groups, reading and writing the
 * fields of a private MeterPoint instance.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration
{
    public class MeterPointViewModel : PropertyChangedBase
    {
        //  c'tor
        public MeterPointViewModel(MeterPoint src, MeterPointConfigViewModel config, IList<MonitorGroupViewModel> monitorGroups)
        {
            // A new MeterPoint is created and filled from src through Refresh, so the DTO
            // reference is never src itself.
            DTO = new MeterPoint();
            DTO.Refresh(src);

            this.Configuration = config;
            this.MonitorGroups = monitorGroups;
        }

        public string Name
        {
            get { 
                if(DTO == null) return null;
                return DTO.Name; }
        }

        public string Description
        {
            get { 
                if(DTO == null) return null;
                return DTO.Description; }
            // Setters write straight to the DTO and raise no change notification.
            set { DTO.Description = value; }
        }

        public int? TopologyId
        {
            get { 
                if(DTO == null) return null;
                return DTO.TopologyId; }
            // Assigning null throws InvalidOperationException from value.Value. For example,
            // TopologyId = 5 stores 5, but TopologyId = null fails. SupplyFrequency and
            // VoltageLevel behave the same way.
            set { DTO.TopologyId = value.Value; }
        }

        public SupplyFrequenciesEnum? SupplyFrequency
        {
            get { 
                if(DTO == null) return null;
                return DTO.SupplyFrequency; }
            set { DTO.SupplyFrequency = value.Value; }
        }

        public int? VoltageLevel
        {
            get { 
                if(DTO == null) return null;
                return DTO.VoltageLevel; }
            set { DTO.VoltageLevel = value.Value; }
        }

        //  mp.Configuration (readonly)
        public  MeterPointConfigViewModel Configuration { get; private set; }

        //  mp.MonitorGroups (readonly)
        public IList<MonitorGroupViewModel> MonitorGroups { get; private set; }

        // underlying data
        private MeterPoint DTO { get; set; }

    }
}
