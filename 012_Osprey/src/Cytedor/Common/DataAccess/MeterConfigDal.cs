using System.ComponentModel.Composition;
using Newtonsoft.Json.Linq;
using Cytedor.Common.Data;
using Cytedor.Common.DataContracts;
using Cytedor.Common.DataContracts.Extensions;
using Cytedor.Common.Interfaces;
using Cytedor.Common.Interfaces.DataAccess;
using Cytedor.Common.Interfaces.Providers;
using Cytedor.Common.Helpers;
using System.Security.Cryptography;

namespace Cytedor.Common.DataAccess
{
    /// <summary>
    /// Registered with MEF like the other DALs so importers get their own instance with its SQL
    /// provider injected.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMeterConfigDal))]
    public class MeterConfigDal : DalBase<ICytedorSqlProvider>, IMeterConfigDal
    {
        [Import(typeof(ICytedorSqlProvider))]
        public override ICytedorSqlProvider SqlProvider { get; set; }
    }
}
