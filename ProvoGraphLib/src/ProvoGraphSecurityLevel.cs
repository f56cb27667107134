namespace ProvoGraphLib
{
    /// <summary>
    /// Information about the security level of a device
    /// </summary>
    public enum ProvoGraphSecurityLevel
    {
        /// <summary>
        /// The device can be retrieved by a user with Administration password,
        /// and the device config can be set remotely.
        /// </summary>
        Administration          = 0,
        /// <summary>
        /// The device can be configured by a user with the Configure password.
        /// </summary>
        Configure               = 1,
        /// <summary>
        /// The device can be retrieved by the user with the Retrieve password
        /// </summary>
        Retrieve                = 2,
        /// <summary>
        /// The device data acn be viewed by the user with the View Only password.
        /// </summary>
        View                    = 3,
        /// <summary>
        /// If this is set in a raw record, then it's available to anyone who knows the OTAP protocol.
        /// </summary>
        None                    = 8
    }
}
