/*
 * Binding that sets ConverterCulture to the creating thread's current culture, so its converters
 * receive that culture.
 */
namespace Meldanor.Utility.Wpf
{
   #region Using Declarations
   using System.Globalization;
   using System.Windows.Data;
   #endregion

   public class CultureAwareBinding : Binding
   {
      #region Constructors

      public CultureAwareBinding() => ConverterCulture = CultureInfo.CurrentCulture;

      public CultureAwareBinding(string path)
          : base(path) => ConverterCulture = CultureInfo.CurrentCulture;

      #endregion
   }
}
