using Osprey.Common.Interfaces.Services;
using PQDif.Data;
using System;
using System.Collections.Generic;

namespace Osprey.Common.Interfaces.DataAccess
{
  public interface IPQDifImportDal
  {
    /// <summary>
    /// Import all segments without any mappings. No Cancellation was implemented in this version because it needs to be transactional
    /// </summary>
    void ImportPQDif( string fileFullName, Dictionary<int, Tuple<int,int>> meterPointIndexIds, IProgressIndicator progressIndicator = default );

    /// <summary>
    /// A null segId is accepted here; what it selects is decided by the implementation.
    /// </summary>
    void ImportPQDif( string fileFullName, Dictionary<int, Tuple<int,int>> meterPointIndexIds, int? segId, IProgressIndicator progressIndicator = default );
    
    /// <summary>
    /// Either date bound may be null, leaving that end of the range open.
    /// </summary>
    void ImportPQDif( string fileFullName, Dictionary<int, Tuple<int,int>> meterPointIndexIds, DateTime? fromDate, DateTime? toDate, IProgressIndicator progressIndicator = default );

    /// <summary>
    /// Returns the meter-point index map; an existing map can be passed in, and
    /// deleteExistingMatches controls removal of matching entries.
    /// </summary>
    Dictionary<int, Tuple<int,int>> SetupDefaultMeterPointIndex( List<PQDifMeterPointRecord> pqDifMeterPointRecords, Dictionary<int, Tuple<int,int>> meterPointIndexIds = null, bool deleteExistingMatches = false );
  }
}
