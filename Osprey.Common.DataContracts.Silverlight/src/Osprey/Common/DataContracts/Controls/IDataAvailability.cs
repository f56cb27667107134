/*
 * Describes a span of available data by its start, end and duration.
 */
namespace Osprey.Common.DataContracts.Controls
{
    using System;

    public interface IDataAvailability
    {
        DateTime StartDate { get; }

        DateTime EndDate { get; }

        double Duration { get; }
    }
}
