/*
 * Decides whether a date/time format string is acceptable for values of a given DateTimeKind. It
 * returns false with a message for patterns that misstate the time zone or drop AM/PM, and the
 * specifier and literal checks rely on DateTimeFormatStringReader. A process-wide switch turns
 * every check into a pass. The NonEmpty variants let a value that IsSet rejects pass, whereas
 * IsFormatStringSafe rejects null, empty and whitespace formats. The DateTimeOffset variant always
 * checks as UTC.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility.Internal
{
    public static class DateTimeFormattingValidator
    {
        /// <summary>
        /// This is a static field with no locking, so setting it affects every caller at once.
        /// While it is false, every method returns true with a null message.
        /// </summary>
        private static Boolean _enabled = true;

        public static Boolean ValidationEnabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// When validation is off or IsSet reports false, this returns true with a null message.
        /// Otherwise it runs the full check.
        /// </summary>
        public static Boolean IsNonEmptyFormatStringSafe( DateTimeKind kind, String? format, [NotNullWhen( false )] out String? validationMessage )
        {
            if( ValidationEnabled && format.IsSet() ) return IsFormatStringSafe( kind, format, out validationMessage );

            validationMessage = null;
            return true;
        }

        /// <summary>
        /// Checking as UTC means a literal 'Z' and the "u" format are both accepted here.
        /// </summary>
        public static Boolean IsNonEmptyFormatStringSafeForDateTimeOffset( String? format, [NotNullWhen( false )] out String? validationMessage )
        {
            if( ValidationEnabled && format.IsSet() ) return IsFormatStringSafe( DateTimeKind.Utc, format, out validationMessage );

            validationMessage = null;
            return true;
        }

        public static Boolean IsFormatStringSafe( DateTimeKind kind, String? format, [NotNullWhen( false )] out String? validationMessage )
        {
            if( ValidationEnabled )
            {
                if( format == null )
                {
                    validationMessage = "Format string is null.";
                    return false;
                }

                // The empty and null checks come before the whitespace check, because
                // IsNullOrWhiteSpace is also true for null and empty strings and would hide their
                // distinct messages.
                if( format == String.Empty )
                {
                    validationMessage = "Format string is empty.";
                    return false;
                }

                if( String.IsNullOrWhiteSpace( format ) )
                {
                    validationMessage = "Format string is whitespace.";
                    return false;
                }

                return IsDateTimeFormatStringSafeInner( isUtcKind: kind == DateTimeKind.Utc, format: format, out validationMessage );
            }

            validationMessage = null;
            return true;
        }

        /// <summary>
        /// The rules are applied in a fixed order, and the first one that matches decides the
        /// result: single-character formats, then 'z' specifiers, then a literal 'Z', then 12-hour
        /// clock hours without AM/PM.
        /// </summary>
        private static Boolean IsDateTimeFormatStringSafeInner( Boolean isUtcKind, String format, [NotNullWhen( false )] out String? validationMessage )
        {
            // A one-character string is treated as a standard format, and only "u" and "U" are
            // examined.
            if( format.Length == 1 )
            {
                if( format[0] == 'u' )
                {
                    if( isUtcKind )
                    {
                        // This case returns true yet still sets a message. NotNullWhen(false)
                        // covers only the false case, so callers must allow a non-null message on
                        // success.
                        validationMessage = "Avoid using Universal Sortable format \"u\".";
                        return true;
                    }
                    else
                    {
                        validationMessage = "Attempted to use the Universal Sortable format \"u\" with a non-UTC DateTime value.";
                        return false;
                    }
                }
                if( format[0] == 'U' )
                {
                    validationMessage = "Do not use the Universal Full format \"U\".";
                    return false;
                }

                // Any other single-char format string is assumed to be safe.
                validationMessage = null;
                return true;
            }

            // A 'z' in specifier position is rejected for every kind. A quoted 'z' is literal, so
            // it passes this check.
            if( DateTimeFormatStringReader.DateTimeFormatStringContainsFormatSpecifierChar( format, 'z' ) )
            {
                validationMessage = "Do not use the 'z', 'zz', or 'zzz' specifiers with any DateTime values.";
                return false;
            }

            if( DateTimeFormatStringReader.DateTimeFormatStringContainsLiteralChar( format, 'Z' ) )
            {
                if( isUtcKind )
                {
                    validationMessage = null;
                    return true;
                }
                else
                {
                    validationMessage = "Attempted to use a literal 'Z' in a format string with a non-UTC DateTime value.";
                    return false;
                }
            }

            // Only a lowercase 'h' specifier triggers this rule. For example, "hh:mm" fails,
            // "hh:mm tt" passes, and "HH:mm" passes because 'H' is a different specifier.
            if( DateTimeFormatStringReader.DateTimeFormatStringContainsFormatSpecifierChar( format, 'h' ) && !DateTimeFormatStringReader.DateTimeFormatStringContainsFormatSpecifierChar( format, 't' ) )
            {
                validationMessage = "Format string contains 12-hour-clock hour specifiers but no AM/PM specifier.";
                return false;
            }

            validationMessage = null;
            return true;
        }
    }
}
