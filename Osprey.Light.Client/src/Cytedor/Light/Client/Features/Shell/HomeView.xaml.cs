/*
 * Spins the whole shell view one full turn about its centre in 0.3 seconds when the image is
 * triple-clicked. The handler gets the shell view model through Caliburn's IoC lookup, takes its
 * view, and drives the Angle of a new RotateTransform with a storyboard.
 */
namespace Osprey.Light.Client.Features.Shell
{
    using Osprey.Light.Client.Interfaces;
    using Caliburn.Micro;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public partial class HomeView : UserControl
    {
        public HomeView()
        {
            InitializeComponent();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts rapid successive clicks, so single and double clicks do nothing
            // here.
            if (e.ClickCount == 3)
            {
                var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
                var view = shell.GetView() as ShellView;

                // Relative point (0.5, 0.5) is the centre, so the turn pivots there, not at the
                // top-left corner.
                view.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);

                // A fresh transform replaces any earlier one, so every spin starts from angle 0.
                view.RenderTransform = new RotateTransform();

                var animation = new DoubleAnimation
                {
                    From = 0,
                    To = 360,
                    Duration = TimeSpan.FromSeconds(0.3)
                };

                Storyboard.SetTarget(animation, view.RenderTransform);

                Storyboard.SetTargetProperty(animation, new PropertyPath(RotateTransform.AngleProperty));

                var storyBoard = new Storyboard();

                storyBoard.Children.Add(animation);

                storyBoard.Begin();
            }
        }
    }
}
