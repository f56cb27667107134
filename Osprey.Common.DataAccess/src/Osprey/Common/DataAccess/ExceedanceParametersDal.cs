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
    /// NonShared: every import gets its own instance.
    /// </summary>
    [Export(typeof(IExceedanceParametersDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ExceedanceParametersDal : DalBase<IOspreySqlProvider>, IExceedanceParametersDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        public List<ExceedanceParameters> GetExceedanceParameters()
        {
            return ExecuteReader(SqlProvider.GetExceedanceParameters(), ToExceedanceParameters);
        }

        /// <summary>
        /// ParameterId is read as nullable, so a NULL id gives null instead of failing the read.
        /// </summary>
        private static ExceedanceParameters ToExceedanceParameters(IDataReader reader)
        {
            return new ExceedanceParameters
            {
                ParameterId = reader.GetField<int?>(Constants.Tables.ExceedanceParameters.Columns.ParameterId),
                ParameterName = reader.GetField<string>(Constants.Tables.ExceedanceParameters.Columns.ParameterName)
            };
        }
    }
}
