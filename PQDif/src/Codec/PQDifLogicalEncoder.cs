using PQDif.Logical;
using PQDif.Physical;

namespace PQDif.Codec;

/// <summary>
/// Second stage of encoding: lays the logical tree out as physical records in the order the
/// logical decoder reads them: the container, then per data source the data source, and for each
/// of its monitor settings the settings record followed by its observations.
/// All records use the container's compression algorithm (the physical encoder never compresses
/// the container itself).
/// </summary>
public static class PQDifLogicalEncoder
{
    public static List<PQDifRecord> Encode(PQDifContainerRecord container)
    {
        var compression = container.TagCompressionAlgorithmID;
        List<PQDifRecord> records = new List<PQDifRecord>();

        void Add(PQDifRecordType recordType, PQDifCollectionElement collection) =>
            records.Add(new PQDifRecord { RecordType = recordType, Collection = collection, CompressionAlgorithm = compression });

        Add(PQDifRecordType.Container, container.Encode());
        foreach (PQDifDataSourceRecord dataSource in container.TagRecDataSource)
        {
            Add(PQDifRecordType.DataSource, dataSource.Encode());
            foreach (PQDifMonitorSettingsObservations settingsObservations in dataSource.MonitorSettingsObservations)
            {
                if (settingsObservations.TagRecMonitorSettings != null)
                {
                    Add(PQDifRecordType.MonitorSettings, settingsObservations.TagRecMonitorSettings.Encode());
                }

                foreach (PQDifObservationRecord observation in settingsObservations.TagRecObservation)
                {
                    Add(PQDifRecordType.Observations, observation.Encode());
                }
            }
        }

        return records;
    }
}
