/*
 * Pairs one monitor settings record with a list of observation records and prints them as one
 * nested block; it has no decode or encode logic of its own.
 */
using System.Collections.Generic;
using System.Text;

namespace PQDif.Logical;

/// <summary>
/// MonitorSettingsObservations class
/// </summary>
public class PQDifMonitorSettingsObservations : PQDifLogicalBase
{
    /// <summary>
    /// Represent the Monitor Settings record
    /// </summary>
    public PQDifMonitorSettingsRecord TagRecMonitorSettings
    {
        get { return _tagRecMonitorSettings; }
        set { _tagRecMonitorSettings = value; }
    }
    private PQDifMonitorSettingsRecord _tagRecMonitorSettings;

    /// <summary>
    /// Represent the Observations records
    /// </summary>
    public List<PQDifObservationRecord> TagRecObservation
    {
        get
        {
            return _tagRecObservation;
        }
    }
    /// <summary>
    /// Read-only reference; observations are added through the getter and print in list order.
    /// </summary>
    private List<PQDifObservationRecord> _tagRecObservation = new List<PQDifObservationRecord>();

    /// <summary>
    /// Settings print at level + 1 only when set, while each observation header prints at level + 1
    /// with its content at level + 2.
    /// </summary>
    public override string ToStringVerbose(int level = 0)
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendLine(PlusIndents[level] + "TagRecMonitorSettings:");
        if (TagRecMonitorSettings != null)
        {
            sb.Append(TagRecMonitorSettings.ToStringVerbose(level + 1));
        }

        sb.AppendLine(PlusIndents[level] + "TagRecObservation");
        for (int i = 0; i < TagRecObservation.Count; i++)
        {
            sb.AppendLine(PlusIndents[level + 1] + string.Format("TagRecObservation[{0}]", i));
            sb.Append(TagRecObservation[i].ToStringVerbose(level + 2));
        }

        return sb.ToString();
    }
}
