namespace Osprey.Common.DataContracts.Framework
{
    //Note, highest integer value must be less than 64 as these values are compared using 
    //bitmasks which are constant for the length of the platform bit size i.e. 32 or 64
    public enum AuthorisationLevels
    {
        /// <summary>
        /// Admin, at 8, is the highest value; any new level must stay below 64, as the note above
        /// requires.
        /// </summary>
        None = 0,
        ViewConfig = 1,
        ViewData = 2,
        ConfigChange = 3,
        DeleteData = 4,
        ForceValues = 5,
        AuditLog = 6,
        FirmwareChange = 7,
        //Highest authorisation level
        Admin = 8
    }
}
