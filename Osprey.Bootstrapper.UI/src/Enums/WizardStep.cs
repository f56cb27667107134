/*
 * Names each page or end state that the wizard shell can be set to through SetWizardStep.
 */
using System;

namespace Osprey.Bootstrapper.UI.Enums
{
    public enum WizardStep
    {
        LicenseAgreement,
        Options,
        Path,
        Progress,
        InstallFinished,
        Uninstall,
        UninstallFinished,
        ErrorFinished
    }
}
