namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System;
   using System.Globalization;
   using System.Windows.Data;
   #endregion

   /// <summary>
   /// Specifies the text formatting using within the <see cref="TextTransformConverter"/>.
   /// </summary>
   public enum CultureTextTransformation
   {
      /// <summary>
      /// No formatting, returns the original text.
      /// </summary>
      None = 0,
      /// <summary>
      /// Changes the text to upper case using the default <see cref="CultureInfo"/>.
      /// </summary>
      ToUpperCase = 1,

      /// <summary>
      /// Changes the text to lower case using the default <see cref="CultureInfo"/>.
      /// </summary>
      ToLowerCase = 2,

      /// <summary>
      /// Changes the text to title case using the default <see cref="CultureInfo"/>.
      /// </summary>
      ToTitleCase = 3,
   }

   /// <summary>
   /// Specifies the text formatting using within the <see cref="TextTransformConverter"/>.
   /// </summary>
   public enum TextTransformation
   {
      /// <summary>
      /// No formatting, returns the original text.
      /// </summary>
      None = 0,

      /// <summary>
      /// Changes the text to upper case using the default <see cref="CultureInfo"/>.
      /// </summary>
      ToUpperCase = 1,
      /// <summary>
      /// Changes the text to upper case using the invariant <see cref="CultureInfo"/>.
      /// </summary>
      ToUpperCaseInvariant = 4,

      /// <summary>
      /// Changes the text to lower case using the default <see cref="CultureInfo"/>.
      /// </summary>
      ToLowerCase = 2,
      /// <summary>
      /// Changes the text to lower case using the invariant <see cref="CultureInfo"/>.
      /// </summary>
      ToLowerCaseInvariant = 5,

      /// <summary>
      /// Changes the text to title case using the default <see cref="CultureInfo"/>.
      /// </summary>
      ToTitleCase = 3,
      /// <summary>
      /// Changes the text to changes the text to title using the invariant <see cref="CultureInfo"/>.
      /// </summary>
      ToTitleCaseInvariant = 6,
   }

   /// <summary>
   /// Transforms a string to upper/lower/title case using an optional invariant culture.
   /// </summary>
   public class TextTransformConverter : IValueConverter
   {
      #region Public Methods

      public object Convert(object value,
                            Type targetType,
                            object parameter,
                            CultureInfo culture)
      {
         if (!(parameter is TextTransformation))
         {
            throw new ArgumentException("Parameter must be a TextTransformation enumeration value.");
         }

         // Ignores nulls
         if (value == null)
         {
            return "";
         }

         var str = value as string ?? value.ToString();
         if (string.IsNullOrWhiteSpace(str))
         {
            return "";
         }

         var transformation = (TextTransformation)parameter;

         // Map Invariant transformations to the Culture transformations
         var cultureTransformation = CultureTextTransformation.None;
         switch (transformation)
         {
            case TextTransformation.ToLowerCaseInvariant:
               culture = CultureInfo.InvariantCulture;
               cultureTransformation = CultureTextTransformation.ToLowerCase;
               break;

            case TextTransformation.ToTitleCaseInvariant:
               culture = CultureInfo.InvariantCulture;
               cultureTransformation = CultureTextTransformation.ToTitleCase;
               break;

            case TextTransformation.ToUpperCaseInvariant:
               culture = CultureInfo.InvariantCulture;
               cultureTransformation = CultureTextTransformation.ToUpperCase;
               break;

            default:
               cultureTransformation = (CultureTextTransformation)transformation;
               break;
         }

         // Do the transformation
         return ApplyTransformation(str, culture, cultureTransformation);
      }

      public object ConvertBack(object value,
                                Type targetType,
                                object parameter,
                                CultureInfo culture)
      {
         return null;
      }

      /// <summary>
      /// Applies the culture-aware transformation to the value.
      /// </summary>
      /// <param name="value">
      /// A string value that is not empty or null.
      /// </param>
      /// <param name="culture">
      /// The <see cref="CultureInfo"/> object.
      /// </param>
      /// <param name="transformation">
      /// The <see cref="CultureTextTransformation"/> to apply.
      /// </param>
      /// <returns>
      /// The transformed string.
      /// </returns>
      /// <exception cref="ArgumentNullException">
      /// When <paramref name="value"/> is null.
      /// </exception>
      public static string ApplyTransformation(
         string value,
         CultureInfo culture,
         CultureTextTransformation transformation)
      {
         if (value == null) { throw new ArgumentNullException("value"); }

         switch (transformation)
         {
            case CultureTextTransformation.ToLowerCase:
               return culture.TextInfo.ToLower(value);

            case CultureTextTransformation.ToTitleCase:
               if (culture == CultureInfo.InvariantCulture)
               {
                  return value.ToTitleCase2();
               }

               return culture.TextInfo.ToTitleCase(value);

            case CultureTextTransformation.ToUpperCase:
               return culture.TextInfo.ToUpper(value);

            case CultureTextTransformation.None:
            default:
               return value;
         }
      }

      #endregion
   }
}
