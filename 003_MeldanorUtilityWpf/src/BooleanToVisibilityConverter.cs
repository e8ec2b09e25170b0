/*
 * Converts a bool binding value to a Visibility. The converter parameter picks one of four
 * BooleanToVisibilityMode mappings through EnumHelper.GetEnumValue, so it may be an enum value or
 * a member name in any letter case. A null or unrecognized parameter falls back to
 * FalseIsCollapsedElseVisible. Conversion is one-way: ConvertBack does not map a Visibility back
 * to a bool.
 */
namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System;
   using System.Globalization;
   using System.Windows;
   using System.Windows.Data;
   #endregion

   /// <summary>
   /// Each name gives the result for false first; the Else part is the result for true.
   /// </summary>
   public enum BooleanToVisibilityMode
   {
      FalseIsCollapsedElseVisible,
      FalseIsHiddenElseVisible,
      FalseIsVisibleElseCollapsed,
      FalseIsVisibleElseHidden
   }

   public sealed class BooleanToVisibilityConverter : IValueConverter
   {
      #region Interface Members

      #region IValueConverter Members

      public object Convert(object value,
                            Type targetType,
                            object parameter,
                            CultureInfo culture)
      {
         if (value is bool)
         {
            var isTrue = (bool)value;

            // A parameter of "falseishiddenelsevisible" parses to FalseIsHiddenElseVisible, so
            // false gives Hidden; a parameter such as "Nope" fails to parse and gives the default
            // mode.
            switch (EnumHelper.GetEnumValue(parameter,
                                            BooleanToVisibilityMode.
                                               FalseIsCollapsedElseVisible))
            {
               case BooleanToVisibilityMode.FalseIsCollapsedElseVisible:
                  return isTrue
                            ? Visibility.Visible
                            : Visibility.Collapsed;

               case BooleanToVisibilityMode.FalseIsHiddenElseVisible:
                  return isTrue
                            ? Visibility.Visible
                            : Visibility.Hidden;

               case BooleanToVisibilityMode.FalseIsVisibleElseCollapsed:
                  return isTrue
                            ? Visibility.Collapsed
                            : Visibility.Visible;

               case BooleanToVisibilityMode.FalseIsVisibleElseHidden:
                  return isTrue
                            ? Visibility.Hidden
                            : Visibility.Visible;

               default:
                  // Reached when the parameter is a numeric string such as "7", because
                  // Enum.TryParse accepts it although no member has that value.
                  throw new ArgumentOutOfRangeException("parameter");
            }
         }

         // Null and any non-bool value end here, including a nullable bool whose source value is
         // null.
         throw new ArgumentException("Value was not a Boolean value.", "value");
      }

      public object ConvertBack(object value,
                                Type targetType,
                                object parameter,
                                CultureInfo culture)
      {
         // Always returns false, whatever Visibility comes in, so a two-way binding would write
         // false back to the source.
         return false;
      }

      #endregion

      #endregion
   }
}
