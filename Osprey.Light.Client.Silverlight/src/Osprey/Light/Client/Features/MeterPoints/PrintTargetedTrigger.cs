/*
 * Prints the element this trigger targets with Silverlight's PrintDocument, shrinking it to fit
 * the page and showing a gray "Printing..." overlay in its parent Grid while the job runs. Execute
 * wires three handlers and starts the job. BeginPrint adds the overlay. PrintPage sets a uniform
 * ScaleTransform and hands the live Target over as the page. EndPrint clears the transform and
 * removes the overlay. _parentGrid and _border carry the overlay from BeginPrint to EndPrint.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Printing;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class PrintTargetedTrigger : TargetedTriggerAction<FrameworkElement>
    {
        private Grid _parentGrid;
        private Border _border;


        protected override void Invoke(object parameter)
        {
            Execute();
        }

        public void Execute()
        {
            // A target must be bound before printing starts, because every handler below
            // dereferences it.
            if (Target == null)
            {
                //if there is not yet a target assigned, raise an exception.
                throw new System.NullReferenceException("The target object is null.");
            }

            // Print the target
            PrintDocument printDoc = new PrintDocument();
            printDoc.PrintPage += new System.EventHandler<PrintPageEventArgs>(pd_PrintPage);
            printDoc.BeginPrint += new System.EventHandler<BeginPrintEventArgs>(pd_BeginPrint);
            printDoc.EndPrint += new System.EventHandler<EndPrintEventArgs>(pd_EndPrint);
            printDoc.Print("");
        }

        private void pd_BeginPrint(object sender, System.Windows.Printing.BeginPrintEventArgs e)
        {
            // The overlay appears only when the target sits directly in a Grid; otherwise both
            // fields stay null and EndPrint has nothing to remove.
            if (Target.Parent is Grid)
            {
                _parentGrid = (Grid)Target.Parent;
                _border = new Border();
                _border.BorderBrush = new SolidColorBrush(Colors.Black);
                _border.BorderThickness = new Thickness(1);
                _border.Background = new SolidColorBrush(Colors.LightGray);
                _border.Child = new TextBlock()
                {
                    Text = "Printing...",
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                };
                _parentGrid.Children.Add(_border);
            }
        }
        private void pd_EndPrint(object sender, System.Windows.Printing.EndPrintEventArgs e)
        {
            // Undoes the scale set in pd_PrintPage so the on-screen element returns to full size;
            // any RenderTransform the target had before printing is also cleared.
            Target.RenderTransform = null;
            if (_border != null)
            {
                if (_parentGrid.Children.Contains(_border))
                {
                    _parentGrid.Children.Remove(_border);
                }
                _border = null;
            }
            _parentGrid = null;
        }

        private void pd_PrintPage(object sender, System.Windows.Printing.PrintPageEventArgs e)
        {
            // The scale is the smaller of the height and width ratios and never exceeds 1.
            // Example: printable area 600 wide by 800 high and target 1200 by 1000 gives a height
            // ratio of 0.8, then a width ratio of 0.5, so 0.5 is used.
            double maxScale = 1;

            if (e.PrintableArea.Height < Target.ActualHeight)
            {
                maxScale = e.PrintableArea.Height / Target.ActualHeight;
            }
            if (e.PrintableArea.Width < Target.ActualWidth)
            {
                // The width ratio replaces the height ratio only when it is smaller, so both
                // dimensions fit.
                if (e.PrintableArea.Width / Target.ActualWidth < maxScale)
                {
                    maxScale = e.PrintableArea.Width / Target.ActualWidth;
                }
            }
            // A scale of 1 means the target already fits, so no transform is applied.
            if (maxScale < 1)
            {
                ScaleTransform scaler = new ScaleTransform();
                scaler.ScaleX = maxScale;
                scaler.ScaleY = maxScale;
                Target.RenderTransform = scaler;
            }

            // The live element itself is printed, not a copy, which is why EndPrint must restore
            // its transform.
            e.PageVisual = Target;
        }
    }
}
