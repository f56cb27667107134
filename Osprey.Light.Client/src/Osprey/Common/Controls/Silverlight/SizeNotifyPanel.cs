/*
 * A content presenter that copies every new rendered size into the Size dependency property, so
 * bindings and property-change listeners can follow its actual size. Size keeps its default value
 * until the first SizeChanged event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Common.Controls.Silverlight
{
   public class SizeNotifyPanel : ContentPresenter
   {
      public static DependencyProperty SizeProperty =
         DependencyProperty.Register("Size", typeof(Size), typeof(SizeNotifyPanel), null);

      public Size Size
      {
         get
         {
            return (Size)GetValue(SizeProperty);
         }
         set
         {
            SetValue(SizeProperty, value);
         }
      }

      public SizeNotifyPanel()
      {
         this.SizeChanged += (s, e) => { Size = e.NewSize; };
      }
   }
}
