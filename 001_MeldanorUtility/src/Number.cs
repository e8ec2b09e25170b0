using System;

namespace Meldanor.Utility
{
  /// <summary>
  /// Recognises boxed numbers of the built-in integer and real types.
  /// </summary>
  public static class Number
  {
    /// <summary>
    /// True, with the value, when <paramref name="value"/> is a boxed sbyte, byte, short, ushort, int, uint, long or ulong.
    /// </summary>
    public static bool TryGetInteger(object value, out OneOf<sbyte, byte, short, ushort, int, uint, long, ulong> result)
    {
      switch (value)
      {
        case sbyte sb: result = sb; return true;
        case byte b: result = b; return true;
        case short i16: result = i16; return true;
        case ushort u16: result = u16; return true;
        case int i32: result = i32; return true;
        case uint u32: result = u32; return true;
        case long i64: result = i64; return true;
        case ulong u64: result = u64; return true;
        default: result = default; return false;
      }
    }

    /// <summary>
    /// True, with the value, when <paramref name="value"/> is a boxed float, double or decimal.
    /// </summary>
    public static bool TryGetReal(object value, out OneOf<float, double, decimal> result)
    {
      switch (value)
      {
        case float s: result = s; return true;
        case double d: result = d; return true;
        case decimal m: result = m; return true;
        default: result = default; return false;
      }
    }
  }
}
