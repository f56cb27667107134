namespace Osprey.Common.DataContracts
{
    /// <summary>The industry information a legacy meter reports when it adds its meter point configuration (Osprey.Light.ServerGateway's ProVo client).</summary>
    public enum IndustryInfoTypes
    {
        Unknown = 0
    }
}
