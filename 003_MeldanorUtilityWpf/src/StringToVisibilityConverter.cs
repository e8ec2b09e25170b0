/*
 * Maps whether a bound string is blank to a Visibility. The converter parameter picks one of four
 * StringToVisibilityMode mappings through EnumHelper.GetEnumValue. Null, empty and whitespace-only
 * strings all count as empty. A value of any other type is rejected with an exception instead of
 * being converted through ToString. ConvertBack returns null.
 */
namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System;
   using System.Globalization;
   using System.Windows;
   using System.Windows.Data;
   #endregion

   public enum StringToVisibilityMode
   {
      EmptyIsCollapsedElseVisible,
      EmptyIsHiddenElseVisible,
      EmptyIsVisibleElseCollapsed,
      EmptyIsVisibleElseHidden
   }

   public sealed class StringToVisibilityConverter : IValueConverter
   {
      #region Interface Members

      #region IValueConverter Members

      public object Convert(object value,
                            Type targetType,
                            object parameter,
                            CultureInfo culture)
      {
         // Null is let through here, so a null source counts as empty instead of failing the type
         // check.
         if (value == null || value is string)
         {
            // For example, "   " gives true and " a " gives false, since only whitespace is
            // ignored.
            var isEmpty = string.IsNullOrWhiteSpace((string)value);

            // A null or unparsable parameter selects EmptyIsCollapsedElseVisible.
            switch (EnumHelper.GetEnumValue(parameter,
                                            StringToVisibilityMode.
                                               EmptyIsCollapsedElseVisible))
            {
               case StringToVisibilityMode.EmptyIsCollapsedElseVisible:
                  return isEmpty
                            ? Visibility.Collapsed
                            : Visibility.Visible;

               case StringToVisibilityMode.EmptyIsHiddenElseVisible:
                  return isEmpty
                            ? Visibility.Hidden
                            : Visibility.Visible;

               case StringToVisibilityMode.EmptyIsVisibleElseCollapsed:
                  return isEmpty
                            ? Visibility.Visible
                            : Visibility.Collapsed;

               case StringToVisibilityMode.EmptyIsVisibleElseHidden:
                  return isEmpty
                            ? Visibility.Visible
                            : Visibility.Hidden;

               default:
                  // Reached for a numeric parameter that names no member, such as "9", because
                  // EnumHelper passes such values through.
                  throw new ArgumentOutOfRangeException("parameter");
            }
         }

         // Numbers, booleans and other non-string objects end here, even though they have a text
         // form.
         throw new ArgumentException("Value was not a String value.", "value");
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
