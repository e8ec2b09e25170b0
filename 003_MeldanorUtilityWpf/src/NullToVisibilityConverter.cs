/*
 * Maps whether the bound value is null to a Visibility. The converter parameter picks one of four
 * NullToVisibilityMode mappings through EnumHelper.GetEnumValue. A value of any type is accepted,
 * and only a null reference counts as null, so an empty string or a zero is treated as present.
 * ConvertBack returns null, so no value flows back to the source.
 */
namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System;
   using System.Globalization;
   using System.Windows;
   using System.Windows.Data;
   #endregion

   public enum NullToVisibilityMode
   {
      NullIsCollapsedElseVisible,
      NullIsHiddenElseVisible,
      NullIsVisibleElseCollapsed,
      NullIsVisibleElseHidden
   }

   public sealed class NullToVisibilityConverter : IValueConverter
   {
      #region Interface Members

      #region IValueConverter Members

      public object Convert(object value,
                            Type targetType,
                            object parameter,
                            CultureInfo culture)
      {
         // A null or unparsable parameter selects NullIsCollapsedElseVisible, so a binding with no
         // parameter collapses the element while the value is null.
         switch (EnumHelper.GetEnumValue(parameter,
                                         NullToVisibilityMode.NullIsCollapsedElseVisible))
         {
            case NullToVisibilityMode.NullIsCollapsedElseVisible:
               return value == null
                         ? Visibility.Collapsed
                         : Visibility.Visible;

            case NullToVisibilityMode.NullIsHiddenElseVisible:
               return value == null
                         ? Visibility.Hidden
                         : Visibility.Visible;

            case NullToVisibilityMode.NullIsVisibleElseCollapsed:
               return value == null
                         ? Visibility.Visible
                         : Visibility.Collapsed;

            case NullToVisibilityMode.NullIsVisibleElseHidden:
               return value == null
                         ? Visibility.Visible
                         : Visibility.Hidden;

            default:
               // Reached for a numeric parameter that names no member, such as "9", because
               // EnumHelper passes such values through.
               throw new ArgumentOutOfRangeException("parameter");
         }
      }

      public object ConvertBack(object value,
                                Type targetType,
                                object parameter,
                                CultureInfo culture)
      {
         // Always returns null, whatever Visibility comes in.
         return null;
      }

      #endregion

      #endregion
   }
}
