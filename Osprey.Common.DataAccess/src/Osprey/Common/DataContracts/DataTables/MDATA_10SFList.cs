/*
 * Collects measurement columns in growable per-field lists, then turns them into a fixed-size
 * MDATA_10SF holding array copies of those lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Common.DataContracts.DataTables
{
    [Serializable()]
    public class MDATA_10SFList
    {
        public List<int> METER_POINT_ID = new List<int>();
        public List<int> SEG_ID = new List<int>();
        public List<DateTime> MEASUREMENT_DATE_UTC = new List<DateTime>();
        public List<double> M_FREQUENCY = new List<double>();

        public MDATA_10SF ToMDATA_10SF()
        {
            // The size passed in comes from METER_POINT_ID alone. The initializer runs after the
            // constructor, so these four arrays replace any the constructor set.
            MDATA_10SF row = new MDATA_10SF(METER_POINT_ID.Count)
            {
                METER_POINT_ID = METER_POINT_ID.ToArray(),
                SEG_ID = SEG_ID.ToArray(),
                MEASUREMENT_DATE_UTC = MEASUREMENT_DATE_UTC.ToArray(),
                M_FREQUENCY = M_FREQUENCY.ToArray()
            };

            return row;
        }
    }
}
