using System;
using System.Windows.Controls;


namespace Osprey.Light.Client.Controls
{
    // Extend the TransitioningContentControl's OnContentChanged fuction to broadcast when content is changed
     public class CustomTransitionControl : TransitioningContentControl
    {
        /// <summary>
        /// Starts with an empty handler so raising it needs no null check.
        /// </summary>
        public event EventHandler ContentChanged = delegate { };

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            
            // Raised only after the base handling of the content change has run.
            ContentChanged(this, EventArgs.Empty);
        }
    }
}
