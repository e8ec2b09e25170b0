using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Meldanor.Utility
{
  public class PluralFormatProvider : IFormatProvider, ICustomFormatter
  {
    private readonly IFormatProvider defaultFormatter;

    public PluralFormatProvider(IFormatProvider defaultFormatter = null)
    {
      this.defaultFormatter = defaultFormatter;
    }

    public object GetFormat(Type formatType)
    {
      return formatType == typeof(ICustomFormatter) ? this : (object)null!;
    }

    public string Format(string format, object arg, IFormatProvider formatProvider)
    {
      var defFmtPrv = this.defaultFormatter ?? CultureInfo.CurrentCulture;

      // If there are 4 parts, the additional part is the "zero" one. If
      // there are 3 parts, then it only contains the normal "one" and
      // "many" parts. A 5th part replaces the space placed before the
      // wording. Two parts, or more than five, are invalid and will
      // produce a FormatException.
      if (GetPlurals(
             format: format,
             fmt: out var fmt,
             zero: out var zero,
             one: out var one,
             more: out var more
            ))
      {
        // Some plural wording should be used.

        if (TryGetQuantity(
               value: arg,
               formattable: out var formattable,
               qty: out var qty))
        {
          // We can get a count out of the given data.

          switch (qty)
          {
            // We should use one of the 3 possible wordings. The select
            // one is based on the quantity gathered above.
          case PluralQuantity.Zero:
            return zero ?? formattable.ToString(fmt, defFmtPrv) + more;
          case PluralQuantity.One:
            return formattable.ToString(fmt, defFmtPrv) + one;
          case PluralQuantity.Many:
            return formattable.ToString(fmt, defFmtPrv) + more;
          default:
            return formattable.ToString(fmt, defFmtPrv);
          }
        }
        if (arg == null && zero != null)
        {
          // We should use the 4-part wording if either the object with
          // which to format is null or its value is 0.

          return zero;
        }
        // Numeric formatting is not possible.
      }
      if (arg is IFormattable frmble)
      {
        // The data implements IFormattable, so use it for
        // formatting whichever plaintext is available.

        return frmble.ToString(format, defFmtPrv);
      }
      if (arg is IConvertible cnvrt)
      {
        // If the object doesn't implement IFormattable but it does implement
        // IConvertible, use that to format it.

        return cnvrt.ToString(defFmtPrv);
      }
      // The object can't be formatted, so instead format with a
      // Object.ToString, or an empty string; anything can do that.

      return arg?.ToString() ?? string.Empty;
    }

    private static bool TryGetQuantity(
      [NotNullWhen(true)][ValidatedNotNull] object value,
      [NotNullWhen(true)] out IFormattable formattable,
      out PluralQuantity qty)
    {
      if (value is IFormattable { } frmtbl)
      {
        formattable = frmtbl;
        if (Number.TryGetInteger(value, out var intgr))
        {
          var qtyNum = intgr.Match(
            sb => sb == 0 ? 0 : sb == 1 || sb == -1 ? 1 : 2,
            b => b == 0 ? 0 : b == 1 ? 1 : 2,
            i16 => i16 == 0 ? 0 : i16 == 1 || i16 == -1 ? 1 : 2,
            u16 => u16 == 0 ? 0 : u16 == 1 ? 1 : 2,
            i32 => i32 == 0 ? 0 : i32 == 1 || i32 == -1 ? 1 : 2,
            u32 => u32 == 0 ? 0 : u32 == 1 ? 1 : 2,
            i64 => i64 == 0 ? 0 : i64 == 1 || i64 == -1 ? 1 : 2,
            u64 => u64 == 0 ? 0 : u64 == 1 ? 1 : 2 );
          qty = qtyNum switch
          {
            0 => PluralQuantity.Zero,
            1 => PluralQuantity.One,
            _ => PluralQuantity.Many
          };
          return true;
        }
        if (Number.TryGetReal(value, out var floatng))
        {
          var qtyNum = floatng.Match(
            s => s == 0 ? 0 : s == 1 || s == -1 ? 1 : 2,
            d => d == 0 ? 0 : d == 1 || d == -1 ? 1 : 2,
            m => m == 0 ? 0 : m == 1 || m == -1 ? 1 : 2 );
          qty = qtyNum switch
          {
            0 => PluralQuantity.Zero,
            1 => PluralQuantity.One,
            _ => PluralQuantity.Many
          };
          return true;
        }
      }
      formattable = null;
      qty = PluralQuantity.Zero;
      return false;
    }

    private readonly static char[] _sep = new[] { ';' };

    private static bool GetPlurals(
      string format,
      [NotNullWhen(true)] out string fmt,
      out string zero,
      [NotNullWhen(true)] out string one,
      [NotNullWhen(true)] out string more)
    {
      if (String.IsNullOrWhiteSpace(format))
      {
        fmt = null;
        zero = null;
        one = null;
        more = null;
        return false;
      }
      var parts = format.Split(_sep);
      if (parts.Length >= 2)
      {
        if (parts.Length == 3)
        {
          fmt = parts[0];
          zero = null;
          one = parts[1];
          more = parts[2];

          if (one.Length > 0)
            one = ' ' + one;
          if (more.Length > 0)
            more = ' ' + more;
          return true;
        }
        if (parts.Length == 4)
        {
          fmt = parts[0];
          zero = parts[1];
          one = parts[2];
          more = parts[3];

          if (one.Length > 0)
            one = ' ' + one;
          if (more.Length > 0)
            more = ' ' + more;
          return true;
        }
        if (parts.Length == 5)
        {
          fmt = parts[0];
          zero = parts[1];
          one = parts[2];
          more = parts[3];
          var clsPrms = parts[4];

          if (one.Length > 0)
            one = clsPrms + one;
          if (more.Length > 0)
            more = clsPrms + more;
          return true;
        }
        throw new FormatException($"Format string contains an invalid number of semicolons. PluralFormatProvider requires 3 or 4 semicolon-separated components (i.e. 2 or 3 semicolons), but {(parts.Length - 1).Fmt()} semicolons were found.");
      }
      fmt = null;
      zero = null;
      one = null;
      more = null;
      return false;
    }

    public static PluralFormatProvider CurrentCulture { get; } =
      new PluralFormatProvider();
    
    private enum PluralQuantity
    {
      Zero,
      One,
      Many
    }
  }
}
