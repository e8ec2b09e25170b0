using System;
using System.Globalization;


namespace Meldanor.Utility
{
	//
	// summary:
	//		Provides extension methods for parsing string objects.
	//
	public static class StringParseExtensions
	{
		//
		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 8-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, out SByte sbyteValue)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return SByte.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sbyteValue);
			}
			else
			{
				return SByte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out sbyteValue);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 8-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out SByte sbyteValue)
		{
			// ok to use ternary operator here, as we're not expecting this code to be
			// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
			// for the performance reasons mentioned in the documentation of that property.

			return SByte.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out sbyteValue);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 8-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out SByte sbyteValue)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return SByte.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sbyteValue);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to be
				// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
				// for the performance reasons mentioned in the documentation of that property.

				return SByte.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out sbyteValue);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 8-bit integer value.
		public static Boolean TryParseInteger(this String text, out Byte byteValue)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return Byte.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byteValue);
			}
			else
			{
				return Byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out byteValue);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 8-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out Byte byteValue)
		{
			// ok to use ternary operator here, as we're not expecting this code to be
			// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
			// for the performance reasons mentioned in the documentation of that property.

			return Byte.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out byteValue);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 8-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out Byte byteValue)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return Byte.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byteValue);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to be
				// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
				// for the performance reasons mentioned in the documentation of that property.

				return Byte.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out byteValue);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 16-bit integer value.
		public static Boolean TryParseInteger(this String text, out Int16 int16Value)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return Int16.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int16Value);
			}
			else
			{
				return Int16.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int16Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 16-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out Int16 int16Value)
		{
			// ok to use ternary operator here, as we're not expecting this code to be
			// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
			// for the performance reasons mentioned in the documentation of that property.

			return Int16.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out int16Value);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 16-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out Int16 int16Value)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return Int16.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int16Value);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to be
				// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
				// for the performance reasons mentioned in the documentation of that property.

				return Int16.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out int16Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 16-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, out UInt16 uint16Value)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return UInt16.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint16Value);
			}
			else
			{
				return UInt16.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint16Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 16-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out UInt16 uint16Value)
		{
			// ok to use ternary operator here, as we're not expecting this code to be
			// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
			// for the performance reasons mentioned in the documentation of that property.

			return UInt16.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out uint16Value);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 16-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out UInt16 uint16Value)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return UInt16.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint16Value);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to be
				// performance sensitive. we really only want to avoid a direct call to CultureInfo.CurrentCulture
				// for the performance reasons mentioned in the documentation of that property.

				return UInt16.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out uint16Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 32-bit integer value.
		public static Boolean TryParseInteger(this String text, out Int32 int32Value)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return Int32.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int32Value);
			}
			else
			{
				return Int32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int32Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 32-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out Int32 int32Value)
		{
			// ok to use ternary operator here, as we're not expecting this code to
			// be performance sensitive. we really only want to avoid a direct call
			// to CultureInfo.CurrentCulture for performance reasons explained in the
			// documentation of that property.

			return Int32.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out int32Value);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 32-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out Int32 int32Value)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return Int32.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int32Value);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to
				// be performance sensitive. we really only want to avoid a direct call
				// to CultureInfo.CurrentCulture for performance reasons explained in the
				// documentation of that property.

				return Int32.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out int32Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 32-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, out UInt32 uint32Value)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return UInt32.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint32Value);
			}
			else
			{
				return UInt32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint32Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 32-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out UInt32 uint32Value)
		{
			// ok to use ternary operator here, as we're not expecting this code to
			// be performance sensitive. we really only want to avoid a direct call
			// to CultureInfo.CurrentCulture for performance reasons explained in the
			// documentation of that property.

			return UInt32.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out uint32Value);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 32-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out UInt32 uint32Value)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return UInt32.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint32Value);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to
				// be performance sensitive. we really only want to avoid a direct call
				// to CultureInfo.CurrentCulture for performance reasons explained in the
				// documentation of that property.

				return UInt32.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out uint32Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 64-bit integer value.
		public static Boolean TryParseInteger(this String text, out Int64 int64Value)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return Int64.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int64Value);
			}
			else
			{
				return Int64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int64Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 64-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out Int64 int64Value)
		{
			// ok to use ternary operator here, as we're not expecting this code to
			// be performance sensitive. we really only want to avoid a direct call
			// to CultureInfo.CurrentCulture for performance reasons explained in
			// the documentation of that property.

			return Int64.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out int64Value);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		signed 64-bit integer value.
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out Int64 int64Value)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return Int64.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int64Value);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to
				// be performance sensitive. we really only want to avoid a direct call
				// to CultureInfo.CurrentCulture for performance reasons explained in the
				// documentation of that property.

				return Int64.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out int64Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 64-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, out UInt64 uint64Value)
		{
			// check if text is in hex format such as 0x1234 and if so extract and parse
			// the numeric part using hexadecimal base.
			if ((text is not null) && Parse.HasHexPrefix(text))
			{
				return UInt64.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint64Value);
			}
			else
			{
				return UInt64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint64Value);
			}
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 64-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, out UInt64 uint64Value)
		{
			// ok to use ternary operator here, as we're not expecting this code to
			// be performance sensitive. we really only want to avoid a direct call
			// to CultureInfo.CurrentCulture for performance reasons explained in the
			// documentation of that property.

			return UInt64.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out uint64Value);
		}

		// summary:
		//		Tries to parse the string object to convert its value to an equivalent
		//		unsigned 64-bit integer value.
		[CLSCompliant(false)]
		public static Boolean TryParseInteger(this String text, Boolean currentCulture, Boolean allowHex, out UInt64 uint64Value)
		{
			if (allowHex && (text is not null) && Parse.HasHexPrefix(text))
			{
				return UInt64.TryParse(text.Substring(startIndex: 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint64Value);
			}
			else
			{
				// ok to use ternary operator here, as we're not expecting this code to
				// be performance sensitive. we really only want to avoid a direct call
				// to CultureInfo.CurrentCulture for performance reasons explained in the
				// documentation of that property.

				return UInt64.TryParse(text, NumberStyles.Integer, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out uint64Value);
			}
		}

		public static Boolean TryParseNumber(this String text, out Decimal decimalValue)
		{
			return Decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimalValue);
		}

		public static Boolean TryParseNumber(this String text, Boolean currentCulture, out Decimal decimalValue)
		{
			return Decimal.TryParse(text, NumberStyles.Any, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out decimalValue);
		}

		public static Boolean TryParseNumber(this String text, out Single singleValue)
		{
			return Single.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out singleValue);
		}

		public static Boolean TryParseNumber(this String text, Boolean currentCulture, out Single singleValue)
		{
			return Single.TryParse(text, NumberStyles.Any, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out singleValue);
		}

		public static Boolean TryParseNumber(this String text, out Double doubleValue)
		{
			return Double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue);
		}

		public static Boolean TryParseNumber(this String text, Boolean currentCulture, out Double doubleValue)
		{
			return Double.TryParse(text, NumberStyles.Any, currentCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture, out doubleValue);
		}

		public static Boolean TryParseCurrency(this String text, IFormatProvider formatProvider, out Decimal currencyValue)
		{
			return Decimal.TryParse(text, NumberStyles.Currency, formatProvider, out currencyValue);
		}

	#region Nullable extensions

		public static Int64? TryParseInteger(this String text)
		{
			if (Int64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out Int64 result))
			{
				return result;
			}
			return null;
		}

	#endregion Nullable Extension Methods
	}
}
