/*
 * Wraps any object in a Freezable through one Data dependency property, so a binding can set the
 * value and other bindings can read it back through the proxy.
 */
namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System.Windows;
   #endregion

   public class BindingProxy : Freezable
   {
      #region Properties

      public static readonly DependencyProperty DataProperty =
          DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));

      public object Data
      {
         get => GetValue(DataProperty);
         set => SetValue(DataProperty, value);
      }

      #endregion

      #region Protected Methods

      /// <summary>
      /// Freezable requires this factory so that WPF can create copies of the proxy when it clones
      /// or freezes it.
      /// </summary>
      protected override Freezable CreateInstanceCore() => new BindingProxy();

      #endregion
   }
}
