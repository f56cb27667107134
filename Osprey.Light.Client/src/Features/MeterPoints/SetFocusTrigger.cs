/*
 * A trigger action that focuses its target control and, for a text box, puts the caret after the
 * last character, both when fired and when a new target is attached.
 */
using System.Windows.Interactivity;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{

    public class SetFocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            if (Target == null)
                return;
            Target.Focus();
            SetSelectionStart(Target);
        }

        /// <summary>
        /// Focusing on attach means the target gets focus as soon as the binding resolves, without
        /// waiting for the trigger to fire.
        /// </summary>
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
            {
                var textBox = target as TextBox;
                // Setting SelectionStart to the text length puts the caret at the end instead of
                // selecting or keeping an earlier position.
                textBox.SelectionStart = textBox.Text.Length;
            }
        }
    }
}
