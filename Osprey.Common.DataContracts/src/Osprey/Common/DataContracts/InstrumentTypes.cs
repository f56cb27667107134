namespace Osprey.Common.DataContracts
{
    /// <summary>The instrument type a legacy meter reports when it adds its meter point configuration (Osprey.Light.ServerGateway's ProVo client).</summary>
    public enum InstrumentTypes
    {
        Unknown = 0
    }
}
