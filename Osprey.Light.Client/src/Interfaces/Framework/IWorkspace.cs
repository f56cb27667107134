/*
 * Contract for a workspace pane: it loads a named feature, shows, hides or closes, holds a
 * controls screen and docking pins, and toggles pin event subscriptions.
 */
using Caliburn.Micro;
using Osprey.Light.Client.Events;
using System.Collections.Generic;

namespace Osprey.Light.Client.Interfaces.Framework
{
    public interface IWorkspace
    {
        string FeatureName { get; }
        void Show();
        void Hide();
        void Close();
        void LoadFeature(string featureName);
        Caliburn.Micro.Screen ControlsViewPart { get; set; }
        List<DockingPinEvent> Pins { get; set; }
        void DisablePinEventsSub();
        void EnablePinEventsSub();
    }
}
