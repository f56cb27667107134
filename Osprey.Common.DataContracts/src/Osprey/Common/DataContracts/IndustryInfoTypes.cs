namespace Osprey.Common.DataContracts
{
    /// <summary>The industry information a legacy meter reports when it adds its meter point configuration (025's ProVo client).</summary>
    public enum IndustryInfoTypes
    {
        Unknown = 0
    }
}
