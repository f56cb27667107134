/*
 * Contract for a workspace that loads a feature by name, can be shown, hidden and closed, and
 * holds a controls screen and docking pin events.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Osprey.Light.Client.Events;

namespace Osprey.Light.Client.Interfaces.Framework
{
    public interface IWorkspace
    {
        string FeatureName { get; }

        void Show();

        void Hide();

        void Close();

        void LoadFeature(string featureName);

        Screen ControlsViewPart { get; set; }

        List<DockingPinEvent> Pins { get; set; }

        /// <summary>
        /// These two calls turn the pin event subscription off and back on.
        /// </summary>
        void DisablePinEventsSub();
        void EnablePinEventsSub();
    }
}
