namespace Osprey.Common.Controls.Silverlight
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A control panel that notifies as the size changes.
    /// </summary>
    public class SizeNotifyPanel : ContentPresenter
    {
        #region Dependency Properties
        /// <summary>
        /// Size is kept equal to the panel's rendered size on every resize so that layouts can bind
        /// to it.
        /// </summary>
        public static DependencyProperty SizeProperty = DependencyProperty.Register("Size", typeof(Size), typeof(SizeNotifyPanel), null);
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SizeNotifyPanel"/> class.
        /// </summary>
        public SizeNotifyPanel()
        {
            // The handler is registered in the constructor, so Size is refreshed from the first
            // layout onward.
            SizeChanged += (s, e) =>
            {
                this.Size = e.NewSize;
            };
        }

        /// <summary>
        /// Gets or sets the size of the panel.
        /// </summary>
        public Size Size
        {
            get { return (Size)this.GetValue(SizeProperty); }
            set { this.SetValue(SizeProperty, value); }
        }
    }
}
