using System;
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// Represents the initial content for the region defined by the 
    /// <see cref="Osprey.Light.Client.Assets.Resources.ShellRegions.OptionsFooter"/> view constant.
    /// </summary>
    /// <remarks>Project: Osprey.Light.Client, 
    /// Assembly: Osprey.Light.Client, 
    /// File path: Features/Other/AddressableSelectorView.xaml.cs
    /// </remarks>
    public partial class AddressableSelectorView : UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressableSelectorView"/> class.
        /// </summary>
        public AddressableSelectorView()
        {
            // Loads the XAML; the image failure handler below is wired there.
            InitializeComponent();
        }
        #endregion

        #region Methods

        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Shows image load failures, with the original exception, in the error window so they
            // surface instead of leaving a silently blank image.
            Osprey.Light.Client.Framework.ErrorHelper.ShowErrorDialog(e.ErrorException);
        }
        #endregion
    }
}
