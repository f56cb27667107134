/*
 * Code-behind for the home view: a triple click on its image spins the whole shell view through
 * one full turn.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using Osprey.Light.Client.Interfaces;

namespace Osprey.Light.Client.Features.Shell
{
    public partial class HomeView : UserControl
    {
        public HomeView()
        {
            this.InitializeComponent();
         }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 3)
            {
                // Resolves the shell through Caliburn.Micro's IoC and casts it to ShellViewModel
                // to reach the view attached to it.
                var view = (IoC.Get<IOspreyShell>() as ShellViewModel).GetView() as UserControl;
                // Centering the origin makes the view spin around its middle, and each triple
                // click gets a fresh transform that starts at angle 0.
                view.RenderTransformOrigin = new Point(0.5, 0.5);
                view.RenderTransform = new RotateTransform();
                
                // Animates the angle from 0 to 360 degrees in 0.3 seconds, so the view ends where
                // it began.
                DoubleAnimation animation = new DoubleAnimation { From = 0, To = 360, Duration = System.TimeSpan.FromSeconds(0.3) };
                Storyboard.SetTarget(animation, view.RenderTransform);
                Storyboard.SetTargetProperty(animation, new PropertyPath(RotateTransform.AngleProperty));

                var storyboard = new Storyboard();
                storyboard.Children.Add(animation);
                storyboard.Begin();
            }
        }
    }
}
