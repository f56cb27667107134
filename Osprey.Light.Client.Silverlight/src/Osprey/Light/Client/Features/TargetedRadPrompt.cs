/*
 * Declares an empty subclass of the Telerik RadPrompt control.
 */
using Telerik.Windows.Controls;


namespace Osprey.Light.Client.Features
{
    public class TargetedRadPrompt : RadPrompt
    {
    }
}
