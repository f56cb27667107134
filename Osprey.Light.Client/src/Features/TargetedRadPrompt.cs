/*
 * Derives from the Telerik RadPrompt and adds nothing beyond a constructor that calls the base
 * one.
 */
using System.Reactive;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features
{
    public class TargetedRadPrompt : RadPrompt
    {
        public TargetedRadPrompt()
            : base()
        {
        }
    }
}
