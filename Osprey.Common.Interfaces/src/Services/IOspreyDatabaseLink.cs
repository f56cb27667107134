using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Instantiation of this class will not connect, however it will
    /// connect using reflection so it MUST have an empty
    /// constructor.
    /// As this is instantiated by reflection the methods will be thread
    /// safe, ie we don't have to worry about multiple downloads requests
    /// happening in parallel and the databases downloading being interlaced.
    /// </summary>
    public interface IOspreyDatabaseLink : IDisposable
    {
        /// <summary>
        /// Prepares the instrument for a database download. This is nondestructive
        /// and will check that the instrument will have enough space to complete
        /// the database download. Only data after the prepared highwater for each
        /// datatable will be downloaded. This is a synchronous call and will return
        /// as soon as the instrument is ready to download.
        /// </summary>
        /// <param name="highwaterMarks">Only meter points and data after this highwater will be sent.</param>
        /// <param name="useJalteNiaFormat">Whether to format it in JalteNia legacy way for future upload.</param>
        void PrepareForDownload(List<DbLinkTableHighWater> highwaterMarks, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Reads a piece of the already prepared database. If the prepared database
        /// is exhausted this function will return nothing.
        /// </summary>
        /// <param name="count">Max number of bytes to read. Will read less if end of file reached.</param>
        /// <returns>Raw bytes of the database.</returns>
        byte[] Read(int count);

        /// <summary>
        /// Ascertains if the database read has completed.
        /// </summary>
        bool IsDownloadComplete();
    }

    /// <summary>
    /// Adds identity queries so a client can check which database and schema version it is
    /// downloading before it trusts the bytes.
    /// </summary>
    public interface IOspreyDatabaseLinkService : IOspreyDatabaseLink
    {
        string GetDatabaseVersion();
        /// <summary>
        /// The ID lets a client spot that the database was replaced, for example by a reset, and
        /// that old highwater marks no longer apply.
        /// </summary>
        string GetDatabaseId();
    }
}
