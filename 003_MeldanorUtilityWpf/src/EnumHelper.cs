/*
 * Holds the parameter parsing shared by the visibility converters.
 */
namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System;
   #endregion

   internal static class EnumHelper
   {
      #region Methods

      /// <summary>
      /// Null gives defaultValue, a boxed TEnum naming a defined member is returned unchanged, and
      /// anything else goes through ToString and a case-insensitive parse, with defaultValue if
      /// parsing fails. A numeric string such as "9" still parses, even when no member has that
      /// number.
      /// </summary>
      public static TEnum GetEnumValue<TEnum>(object value, TEnum defaultValue)
          where TEnum : struct => value == null
                                     ? defaultValue
                                     : value is TEnum && Enum.IsDefined(typeof(TEnum), value)
                                         ? (TEnum)value
                                         : Enum.TryParse(value.ToString(), true, out TEnum convertedValue)
                                             ? convertedValue
                                             : defaultValue;

      #endregion
   }
}
