/*
 * Stores harmonic linearization transducer types in the database and reads them back.
 * MergeTransducerTypes reconciles a whole batch against the stored rows, matching on name and
 * input kind. AddOrUpdateTransducerType does the same for a single entry. Both first read the
 * current rows through GetTransducerTypes, then delete or upsert every resulting row through the
 * SqlProvider commands. The two GetInput overloads convert the input kind to and from the
 * one-letter INPUT_TYPE column. The nested stream class and the delegate types serve stream-based
 * work elsewhere in the partial class.
 */
using Newtonsoft.Json;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;


using Osprey.Common;
using Osprey.Common.Data;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;
using CultureInfo = System.Globalization.CultureInfo;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text.Json;
using System.Xml.Serialization;

namespace Osprey.Common.DataAccess
{
    public partial class MeterPointsDal : DalBase<IOspreySqlProvider>, IMeterPointsDal
    {
        /// <summary>
        /// A MemoryStream that acts as its own SharpZipLib IStaticDataSource, so it can be handed
        /// to the zip library as the content of an entry. GetSource returns this same instance, so
        /// position and disposal are shared with the caller.
        /// </summary>
        private class MemoryStreamSource : MemoryStream, IStaticDataSource
        {
            public Stream GetSource()
            {
                return this;
            }
        }

        /// <summary>
        /// Writes every stored row back, not only the changed ones. Stored rows without a match in
        /// the batch are upserted again with their stored values. Both the caller's list and its
        /// items are changed: matched entries are removed from the list, and each entry's
        /// TransducerTypeId is overwritten.
        /// </summary>
        public void MergeTransducerTypes(List<HarmonicLinearization> transducerTypes)
        {
            // A null or empty batch returns before the database is read, so nothing is written at
            // all.
            if (transducerTypes == null || transducerTypes.Count == 0)
            {
                return; // do nothing
            }

            List<HarmonicLinearization> dbCustomerList = GetTransducerTypes();

            // For each stored row, the first non-null batch entry with the same Name and InputType
            // takes over that row's id and replaces it. The entry is then removed from the batch,
            // so only unmatched entries remain afterwards. If the batch holds two entries with the
            // same name and input, the second one stays in the batch and is later added as a new
            // row with a fresh id.
            for (int i = 0; i < dbCustomerList.Count; i++)
            {
                HarmonicLinearization transducer = dbCustomerList[i];
                // compare fields
                var matchingArray = transducerTypes.Where(x => x != null).FirstOrDefault(x => x.Name == transducer.Name && x.InputType == transducer.InputType);
                if (matchingArray != null)
                {
                    matchingArray.TransducerTypeId = dbCustomerList[i].TransducerTypeId;
                    dbCustomerList[i] = matchingArray;
                    transducerTypes.Remove(matchingArray);
                }
            }

            // the left ones need to be created and added to the database
            dbCustomerList = dbCustomerList.Where(x => x != null).ToList();

            // New ids continue from the highest stored id, whatever the order GetTransducerTypes
            // returns. Worked example: stored ids 1, 2, 7 give 8 and 9 to two new entries. An
            // empty stored list starts new ids at 1.
            int currentId = dbCustomerList.Select(x => x.TransducerTypeId).DefaultIfEmpty(0).Max() + 1;
            // AddRange enumerates the Select once, so ids are handed out in batch order. Two
            // leftover entries A and B, with a stored maximum id of 7, get 8 and 9 respectively.
            dbCustomerList.AddRange(transducerTypes.Select(x =>
            {
                x.TransducerTypeId = currentId;
                currentId++;
                return x;
            }));

            // let's call the server and add or update all the transducer types
            foreach (HarmonicLinearization transducer in dbCustomerList)
            {
                // An entry with both polynomials null deletes the row with its id. An entry with
                // exactly one polynomial null throws. Rows already processed earlier in this loop
                // have been written by that point.
                if (transducer.MagPoly == null || transducer.AnglePoly == null)
                {
                    if (transducer.AnglePoly != null || transducer.MagPoly != null)
                    {
                        throw new Exception("Both MAG and ANGLE polynomes should be specified");
                    }

                    // remove this transducer
                    ExecuteNonQuery(SqlProvider.DeleteTransduserTypes(transducer.TransducerTypeId));
                }
                else
                {
                    // The length check runs before the parameters index the arrays. Without it, a
                    // shorter array would fail with an index error partway through building the
                    // parameter list.
                    if (transducer.MagPoly.Length != 5 || transducer.AnglePoly.Length != 4)
                    {
                        throw new Exception("Mag and Ang polynomes should have 5 and 4 constants, respectively");
                    }

                    // The same upsert command is used for both new and existing ids. The float
                    // polynomial values are sent as Double parameters. InputType is written as its
                    // single letter.
                    this.ExecuteInsert(SqlProvider.UpsertTransduscerType(), transducer, x =>
                        new List<DbParameterMapping>
                        {
                            DbParameterMapping.Create("TRANSDUCER_TYPE_NAME", DbType.String, x.Name),
                            DbParameterMapping.Create("TRANSDUCER_TYPE_ID", DbType.Int32, x.TransducerTypeId),
                            DbParameterMapping.Create("CURRENT_STREAM_OFFSET_US", DbType.Int32, x.CurrentWaveOffsetMicroSecs),
                            DbParameterMapping.Create("INPUT_TYPE", DbType.String, GetInput(x.InputType)),
                            DbParameterMapping.Create("ANGLE_POLY_1", DbType.Double, x.AnglePoly[0]),
                            DbParameterMapping.Create("ANGLE_POLY_2", DbType.Double, x.AnglePoly[1]),
                            DbParameterMapping.Create("ANGLE_POLY_3", DbType.Double, x.AnglePoly[2]),
                            DbParameterMapping.Create("ANGLE_POLY_4", DbType.Double, x.AnglePoly[3]),
                            DbParameterMapping.Create("MAG_POLY_1", DbType.Double, x.MagPoly[0]),
                            DbParameterMapping.Create("MAG_POLY_2", DbType.Double, x.MagPoly[1]),
                            DbParameterMapping.Create("MAG_POLY_3", DbType.Double, x.MagPoly[2]),
                            DbParameterMapping.Create("MAG_POLY_4", DbType.Double, x.MagPoly[3]),
                            DbParameterMapping.Create("MAG_POLY_5", DbType.Double, x.MagPoly[4])
                        });
                }
            }
        }

        /// <summary>
        /// Adds or replaces one transducer type, matched on Name and InputType. Before writing, it
        /// re-upserts every stored row, which may include deletions.
        /// </summary>
        public void AddOrUpdateTransducerType(HarmonicLinearization transducerType)
        {
            if (transducerType == null)
            {
                return;
            }
            // we need to modify the transducer Type id if it overlaps with existing type

            if (transducerType.Method == 0)
            {
                // The polynomial lengths are only enforced when Method is 0. For other methods the
                // polynomials may both be null, and the write loop below then deletes the row with
                // that id.
                if (transducerType.MagPoly?.Length != 5 || transducerType.AnglePoly?.Length != 4)
                {
                    throw new Exception("Both MAG and ANGLE polynomes should be specified and should have lengths 5 and 4, respectively");
                }
            }

            if (string.IsNullOrWhiteSpace(transducerType.Name))
            {
                throw new Exception("transducer name must be specified");
            }

            // see if we need to change the id of this transducer
            List<HarmonicLinearization> dbCustomerList = GetTransducerTypes();
            HashSet<int> idHashSet = new HashSet<int>();

            HashSet<HarmonicLinearization> resultDBHashSet = new HashSet<HarmonicLinearization>();

            bool needsNewTransducerType = true;
            // The incoming entry replaces any stored row with the same name and input, and takes
            // that row's id. Each stored id is checked against the ids seen so far. A repeated id
            // throws before anything is written.
            foreach (HarmonicLinearization transducer in dbCustomerList)
            {
                var matchedTransducer = transducer.Name == transducerType.Name && transducer.InputType == transducerType.InputType
                    ? transducer : null;
                if (matchedTransducer != null)
                {
                    transducerType.TransducerTypeId = matchedTransducer!.TransducerTypeId;
                    if (idHashSet.Contains(transducer.TransducerTypeId))
                    {
                        throw new Exception("Transducer ids overlap");
                    }
                    idHashSet.Add(transducer.TransducerTypeId);
                    resultDBHashSet.Add(transducerType);

                    needsNewTransducerType = false;
                }
                else
                {
                    if (idHashSet.Contains(transducer.TransducerTypeId))
                    {
                        throw new Exception("Transducer ids overlap");
                    }
                    idHashSet.Add(transducer.TransducerTypeId);
                    resultDBHashSet.Add(transducer);
                }
            }

            List<HarmonicLinearization> transducerSubList = new List<HarmonicLinearization>();
            // A new entry keeps its own id unless that id is already stored; in that case it moves
            // to the highest stored id plus one. Example: with stored ids 1, 2 and 7, an incoming
            // id of 2 becomes 8, while an incoming id of 20 stays 20. With no stored rows, the set
            // is empty, the intersection is empty, and Max is never called.
            if (needsNewTransducerType)
            {
                transducerSubList.Add(transducerType);
                if (transducerSubList.Select(x => x.TransducerTypeId).Intersect(idHashSet).Count() > 0)
                {
                    // need to update trasducer types
                    var currentId = idHashSet.Max() + 1;
                    foreach (var item in transducerSubList.OrderBy(x => x.Name))
                    {
                        item.TransducerTypeId = currentId;
                        currentId++;
                    }
                }
            }

            // let's call the server and add or update our tranducer type
            List<HarmonicLinearization> tempList = resultDBHashSet.ToList();
            tempList.AddRange(transducerSubList);

            // sort by transducer id
            tempList = tempList.OrderBy(x => x.TransducerTypeId).ToList();

            // Every stored row goes through the same delete-or-upsert rules as the incoming entry.
            // As a result, a stored row with both polynomials null would be deleted here.
            foreach (HarmonicLinearization transducer in tempList)
            {
                if (transducer.MagPoly == null || transducer.AnglePoly == null)
                {
                    if (transducer.AnglePoly != null || transducer.MagPoly != null)
                    {
                        throw new Exception("Both MAG and ANGLE polynomes should be specified");
                    }

                    // remove this transducer
                    ExecuteNonQuery(SqlProvider.DeleteTransduserTypes(transducer.TransducerTypeId));
                }
                else
                {
                    if (transducer.MagPoly.Length != 5 || transducer.AnglePoly.Length != 4)
                    {
                        throw new Exception("Mag and Ang polynomes should have 5 and 4 constants, respectively");
                    }

                    this.ExecuteInsert(SqlProvider.UpsertTransduscerType(), transducer, x =>
                        new List<DbParameterMapping>
                        {
                            DbParameterMapping.Create("TRANSDUCER_TYPE_NAME", DbType.String, x.Name),
                            DbParameterMapping.Create("TRANSDUCER_TYPE_ID", DbType.Int32, x.TransducerTypeId),
                            DbParameterMapping.Create("CURRENT_STREAM_OFFSET_US", DbType.Int32, x.CurrentWaveOffsetMicroSecs),
                            DbParameterMapping.Create("INPUT_TYPE", DbType.String, GetInput(x.InputType)),
                            DbParameterMapping.Create("ANGLE_POLY_1", DbType.Double, x.AnglePoly[0]),
                            DbParameterMapping.Create("ANGLE_POLY_2", DbType.Double, x.AnglePoly[1]),
                            DbParameterMapping.Create("ANGLE_POLY_3", DbType.Double, x.AnglePoly[2]),
                            DbParameterMapping.Create("ANGLE_POLY_4", DbType.Double, x.AnglePoly[3]),
                            DbParameterMapping.Create("MAG_POLY_1", DbType.Double, x.MagPoly[0]),
                            DbParameterMapping.Create("MAG_POLY_2", DbType.Double, x.MagPoly[1]),
                            DbParameterMapping.Create("MAG_POLY_3", DbType.Double, x.MagPoly[2]),
                            DbParameterMapping.Create("MAG_POLY_4", DbType.Double, x.MagPoly[3]),
                            DbParameterMapping.Create("MAG_POLY_5", DbType.Double, x.MagPoly[4])
                        });
                }
            }
        }

        /// <summary>
        /// Builds one entry from the current reader row. The arrays always have 4 angle and 5
        /// magnitude values, so entries read this way pass the length checks in both write methods.
        /// The INPUT_TYPE letter is mapped back through GetInput(string).
        /// </summary>
        private HarmonicLinearization ToTransducerType(IDataReader reader)
        {
            return new HarmonicLinearization
            {
                Name = reader.GetField<string>("TRANSDUCER_TYPE_NAME"),
                AnglePoly = new float[] {
                    reader.GetField<float>("ANGLE_POLY_1"),
                    reader.GetField<float>("ANGLE_POLY_2"),
                    reader.GetField<float>("ANGLE_POLY_3"),
                    reader.GetField<float>("ANGLE_POLY_4")
                },
                MagPoly = new float[] {
                    reader.GetField<float>("MAG_POLY_1"),
                    reader.GetField<float>("MAG_POLY_2"),
                    reader.GetField<float>("MAG_POLY_3"),
                    reader.GetField<float>("MAG_POLY_4"),
                    reader.GetField<float>("MAG_POLY_5")
                },
                TransducerTypeId = reader.GetField<int>("TRANSDUCER_TYPE_ID"),
                CurrentWaveOffsetMicroSecs = reader.GetField<int>("CURRENT_STREAM_OFFSET_US"),
                InputType = GetInput(reader.GetField<string>("INPUT_TYPE")),
            };
        }

        private static object _insertNewConfigLock = new object();

        /// <summary>
        /// Maps the input kind to the single letter stored in INPUT_TYPE. Unlisted values are
        /// stored as "T", the same letter as CurrentTransducer.
        /// </summary>
        private string GetInput(HarmonicLinearization.InputTypes type)
        {
            switch (type)
            {
                case HarmonicLinearization.InputTypes.CurrentTransducer:
                    return "T";
                case HarmonicLinearization.InputTypes.CurrentSensor:
                    return "S";
                case HarmonicLinearization.InputTypes.Voltage:
                    return "V";
                default:
                    return "T";
            }
        }

        /// <summary>
        /// The comparison ignores case. Any other letter maps to CurrentTransducer. A null value throws on
        /// ToUpper.
        /// </summary>
        private HarmonicLinearization.InputTypes GetInput(string inputChar)
        {
            switch (inputChar.ToUpper())
            {
                case "T":
                    return HarmonicLinearization.InputTypes.CurrentTransducer;
                case "S":
                    return HarmonicLinearization.InputTypes.CurrentSensor;
                case "V":
                    return HarmonicLinearization.InputTypes.Voltage;
                default:
                    return HarmonicLinearization.InputTypes.CurrentTransducer;
            }
        }

        private IOspreyNLogger _logger = OspreyLogManager.GetNLogger();


        /// <summary>
        /// Stream decoder signatures that take an optional cancellation token. They produce, in
        /// turn, a whole DataTable, an array of values, and a single boolean.
        /// </summary>
        public delegate DataTable DecodeDataTableDelegate(Stream stream, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        public delegate object[] DecodeDataTableValuesDelegate(Stream stream, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        public delegate bool DecodeBoolDelegate(Stream stream, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <summary>
        /// Signature for writing the rows of a command's table to a stream. It takes a flag to
        /// limit the row count and a cancellation object.
        /// </summary>
        public delegate void ExportTableDelegate(Stream stream, IDbCommand command, string tableName, bool limitRowNum, ICancellation cancelToken);
    }
}
