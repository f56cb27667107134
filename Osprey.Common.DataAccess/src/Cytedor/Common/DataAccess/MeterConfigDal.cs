/*
 * Exposes IMeterConfigDal through MEF, with a new instance for each import and an imported SQL
 * provider. Its one member, TestInput, has an empty body, so calling it uses neither the provider
 * nor the database.
 */
using System.ComponentModel.Composition;
using Newtonsoft.Json.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Helpers;
using System.Security.Cryptography;

namespace Osprey.Common.DataAccess
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMeterConfigDal))]
    public class MeterConfigDal : DalBase<IOspreySqlProvider>, IMeterConfigDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// The example member of IMeterConfigDal: takes no input and returns nothing.
        /// </summary>
        public void TestInput()
        {
        }
    }
}
