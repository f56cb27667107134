using Osprey.Light.Client.Features.Editors.MeterPoints.Constructs;
using Osprey.Light.Client.Features.Editors.MeterPoints.Constructs.Capacitors;
using Osprey.Light.Client.Features.Editors.MeterPoints.Constructs.Generators;
using Osprey.Light.Client.Features.Editors.MeterPoints.Constructs.Loads;
using Osprey.Light.Client.Features.Editors.MeterPoints.Constructs.SinglePhaseTransmissionLines;
using Osprey.Light.Client.Framework.Services.Serialization;
using Osprey.Common.DataContracts.DeviceTemplates.Event;
using Osprey.Common.DataContracts.MeterPoints.Request;
using Osprey.Common.DataContracts.MeterPoints.Response;
using Osprey.Common.DataContracts.Misc.Request;
using Osprey.Common.DataContracts.Misc.Response;
using Osprey.Common.DataContracts.SOEHarmonics;
using Osprey.Common.DataContracts.SystemConfiguration.Response;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointDeleteCriteriaView : UserControl
    {
        /// <summary>
        /// Under Caliburn.Micro conventions, DeleteAllMeterPointsRange, DeviceMeterPointsGrid and
        /// LoadMeterPoints bind to view model members of those names. Renaming a control in the
        /// XAML silently drops its binding.
        /// </summary>
        public MeterPointDeleteCriteriaView()
        {
            // Named elements are null until this call loads the XAML, so any code touching them
            // must come after it.
            InitializeComponent();
        }
    }
}
