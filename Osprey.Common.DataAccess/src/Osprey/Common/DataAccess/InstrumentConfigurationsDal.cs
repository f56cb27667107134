using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The instrument configurations (as downloaded from the meters) kept in INSTRUMENT_CONFIGURATIONS.
    /// </summary>
    [Export(typeof(IInstrumentConfigurationsDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class InstrumentConfigurationsDal : DalBase<IOspreySqlProvider>, IInstrumentConfigurationsDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        public IEnumerable<InstrumentConfiguration> GetInstrumentConfigurations(int meterPointId)
        {
            // One entry per stored configuration of the meter point, in the order the provider's
            // query returns them.
            return ExecuteReader(SqlProvider.GetInstrumentConfigsForMeterPoint(meterPointId), ToInstrumentConfiguration);
        }

        public InstrumentConfiguration GetInstrumentConfiguration(int meterId, string instrumentConfigKey)
        {
            // The lookup is by meter and configuration key, not by meter point.
            return ExecuteReaderSingle(SqlProvider.GetInstrumentConfig(meterId, instrumentConfigKey), ToInstrumentConfiguration);
        }

        private static InstrumentConfiguration ToInstrumentConfiguration(IDataReader reader)
        {
            // SpecifyKind only relabels InsertTime as UTC; the stored value is not shifted.
            return new InstrumentConfiguration
            {
                MeterId = reader.GetField<int>(Constants.Tables.InstrumentConfigurations.Columns.MeterId),
                InstrumentConfigKey = reader.GetField<string>(Constants.Tables.InstrumentConfigurations.Columns.InstrumentConfigKey),
                MeterPointID = reader.GetField<int>(Constants.Tables.InstrumentConfigurations.Columns.MeterPointID),
                InsertTime = DateTime.SpecifyKind(reader.GetField<DateTime>(Constants.Tables.InstrumentConfigurations.Columns.InsertTime), DateTimeKind.Utc),
                Configuration = reader.GetField<string>(Constants.Tables.InstrumentConfigurations.Columns.Configuration)
            };
        }
    }
}
