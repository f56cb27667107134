/*
 * Raises a public ContentChanged event each time the control's content changes, after the base
 * transition handling has run.
 */
using System;
using MahApps.Metro.Controls;

namespace Osprey.Light.Client.Controls
{
    public class CustomTransitionControl : TransitioningContentControl
    {
        /// <summary>
        /// Starts with an empty delegate, so Invoke works even when nothing has subscribed.
        /// </summary>
        public event EventHandler ContentChanged = delegate { };
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            ContentChanged.Invoke(this, EventArgs.Empty);
        }
    }
}
