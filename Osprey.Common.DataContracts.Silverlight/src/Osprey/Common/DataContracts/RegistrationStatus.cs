namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Order is important (i.e. allows for using comparison operators in evaluations)!!!!
    /// </summary>
    public enum RegistrationStatus
    {
        /// <summary>
        /// Values grow from None at 0; a new status must go where its ordering is meant to fall.
        /// </summary>
        None = 0,
        Account,
        StandAlone,
        Enterprise,
        StandAloneAndSecured
    }

    
}
