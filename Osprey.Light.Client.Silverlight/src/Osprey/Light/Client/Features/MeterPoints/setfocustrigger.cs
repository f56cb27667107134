/*
 * Focuses a target control when the trigger fires, and also as soon as a new target is assigned.
 * For a TextBox it then moves the caret to the end of its text.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class SetFocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            // A trigger with no target does nothing.
            if (Target == null)
                return;

            Target.Focus();
            SetSelectionStart(Target);
        }

        protected override void OnTargetChanged(Control oldTarget, Control newTarget)
        {
            base.OnTargetChanged(oldTarget, newTarget);

            if (newTarget == null)
                return;

            newTarget.Focus();
            SetSelectionStart(newTarget);
        }

        private void SetSelectionStart(Control target)
        {
            if (target is TextBox)
                (target as TextBox).SelectionStart = (target as TextBox).Text.Length;
        }
    }
}
