using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Logging;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Services
{
    /// <summary>
    /// The host's start-up step that sets the logging level (OspreyServiceHostBase calls it on the config DAL).
    /// </summary>
    public static class ConfigDalLoggingExtensions
    {
        /// <summary>Sets the minimum severity written to the system log from the database setting Osprey.ElveTecLogLevel.</summary>
        public static void InitLoggingLevel(this IOspreyConfigDal configDal)
        {
            OspreyLoggerBase.MinDBSeverityLevel = configDal.GetEnvironmentValue("Osprey.ElveTecLogLevel", OspreyLoggerBase.MinDBSeverityLevel);
        }
    }
}
