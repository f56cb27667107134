namespace Osprey.Common.DataContracts
{
    /// <summary>
    ///     <para>
    ///         The actual standard name is: Standard Quality of Supply for the Republic of South Africa
    ///         </para>
    ///     <para>
    ///         NRS048 collates the minimum requirements of EN 50160:2010 and the US standard for power
    ///         quality - IEEE 519-1992:2014.
    ///         </para>
    ///     <para>
    ///         The standard specifies requirements that have to be met by transmission and distribution
    ///         networks. The requirements specified in this standard are component requirements that must
    ///         be met by defined percentage.
    ///         </para>
    /// </summary>
    public enum ClassificationStandardType
    {
        /// <summary>
        /// Zero is the default for an unset field, so an unassigned standard reads as Unknown.
        /// </summary>
        Unknown = 0,
        

        /// <summary>
        /// Members after Unknown take implicit values 1, 2 and 3; inserting a member here would
        /// shift every later value.
        /// </summary>
        NRS048_2007,
       
        /// <summary>
        ///     <para>
        ///         The actual standard name is: Voltage characteristics of electricity supplied by public distribution networks
        ///     </para>
        ///     <para>
        ///         The standard defines and describes the main characteristics of the voltage applied at the supply terminals of
        ///         public low, medium and high voltage electricity distribution networks under normal operating conditions
        ///     </para>
        /// </summary>
        EN50160_2010,

        /// <summary>
        ///     <para>
        ///         Assigned to all events marked as simply unclassified
        ///         </para>
        ///     <para>
        ///         Used for exchange of PQ event information that needs to be included in a monitored location
        ///         PQ report.
        ///         </para>
        /// </summary>
        Unclassified
    }
}
