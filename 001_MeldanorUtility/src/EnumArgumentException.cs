/*
 * Builds exceptions for enum values that code does not handle. EnumArgumentException.New writes a
 * message naming the value and the enum's full type name, and returns an ArgumentException that
 * also keeps the typed value. EnumException.New returns an InvalidOperationException for an
 * unhandled internal state.
 */
using System;

namespace Meldanor.Utility
{
    public static class EnumArgumentException
    {
        public static EnumArgumentException<TEnum> New<TEnum>(TEnum value, string paramName)
            where TEnum : struct, Enum
        {
            string message = "The value " + value.ToString() + " of enum type " + typeof(TEnum).FullName + " is not supported.";
            return new EnumArgumentException<TEnum>(paramName, message, value);
        }
    }

    public class EnumArgumentException<TEnum> : ArgumentException
        where TEnum : struct, Enum
    {
        public EnumArgumentException(string paramName, string message, TEnum value)
            : base(message, paramName)
        {
            // Value keeps the typed enum value, so a handler can read it without parsing the
            // message.
            this.Value = value;
        }

        public TEnum Value { get; }
    }

    public static class EnumException
    {
        /// <summary>An unexpected internal state: <paramref name="value"/> is not handled.</summary>
        public static InvalidOperationException New<TEnum>(TEnum value)
            where TEnum : struct, Enum
        {
            return new InvalidOperationException("Unexpected " + typeof(TEnum).FullName + " value: " + value.ToString() + ".");
        }
    }
}
