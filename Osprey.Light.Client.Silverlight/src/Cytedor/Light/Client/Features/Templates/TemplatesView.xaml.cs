/*
 * Code-behind for a templates view built around a Telerik RadGridView named TemplatesGridView. The
 * constructor builds the XAML tree, then subscribes handlers to the grid's column-width, size,
 * property and data-context events. When the grid loads, its handler passes this control and the
 * grid to DockingHelper.ResizeSelectors.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Osprey.Light.Client.Framework.UI;
using Telerik.Windows.Controls;
#endregion

namespace Osprey.Light.Client.Features.Templates
{
    public partial class TemplatesView : UserControl
    {
           public TemplatesView()
          {
               // InitializeComponent must run first because it creates TemplatesGridView from the
               // XAML; subscribing before it would dereference a null field.
               InitializeComponent();
               TemplatesGridView.ColumnWidthChanged += TemplatesGridView_ColumnWidthChanged;
               TemplatesGridView.SizeChanged += TemplatesGridView_SizeChanged;
               TemplatesGridView.PropertyChanged += TemplatesGridView_PropertyChanged;
               TemplatesGridView.DataContextChanged += TemplatesGridView_DataContextChanged;
          }

          private void TemplatesGridView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
          {
          }

          private void TemplatesGridView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
          {
          }

          private void TemplatesGridView_SizeChanged(object sender, SizeChangedEventArgs e)
          {
          }

          private void TemplatesGridView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
          {
          }

          private void TemplatesGridView_DataLoaded(object sender, EventArgs e)
          {
          }

          private void TemplatesGridView_LayoutUpdated(object sender, EventArgs e)
          {
          }

          private void TemplatesGridView_Loaded(object sender, RoutedEventArgs e)
          {
               // The "as" cast yields null when the sender is not a RadGridView, so in that case
               // the helper receives null for the grid.
               DockingHelper.ResizeSelectors(this, sender as RadGridView);
          }
    }
}
