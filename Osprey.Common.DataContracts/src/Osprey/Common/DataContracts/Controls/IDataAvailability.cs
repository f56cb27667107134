/*
 * Exposes read-only start and end times and a numeric duration for available data.
 */
using System;

namespace Osprey.Common.DataContracts.Controls
{
	public interface IDataAvailability
	{
		DateTime StartDate { get; }
		DateTime EndDate { get; }
		double Duration { get; }
	}
}
