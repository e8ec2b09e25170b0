/*
 * Scans a custom date/time format string with a small state machine to find out whether a given
 * character occurs in a particular role. The two roles are format specifier and literal text,
 * whether unquoted, quoted or backslash-escaped. The two public entry points differ only in which
 * role counts as a match. Both return false for a null or empty format.
 */
using System;

namespace Meldanor.Utility.Internal
{
    public static class DateTimeFormatStringReader
    {
        /// <summary>
        /// The states track where the scan is: among specifiers, inside a quoted literal, just
        /// after a backslash inside a literal, or just after a backslash outside one.
        /// </summary>
        private enum State
        {
            InSpecifiers,
            InLiteral,
            InEscapedLiteral,
            InEscapedSpecifier
        }

        public static Boolean DateTimeFormatStringContainsLiteralChar( String? format, Char needle )
        {
            if( String.IsNullOrEmpty( format ) ) return false;

            return DateTimeFormatStringContains( format, needle, needleIsInLiteral: true );
        }

        public static Boolean DateTimeFormatStringContainsFormatSpecifierChar( String? format, Char needle )
        {
            if( String.IsNullOrEmpty( format ) ) return false;

            return DateTimeFormatStringContains( format, needle, needleIsInLiteral: false );
        }

        private static Boolean DateTimeFormatStringContains( String? format, Char needle, Boolean needleIsInLiteral )
        {
            // Quotes and backslashes change the scanner's state, so inside a literal they count as
            // text only when escaped.
            Boolean needleIsAlreadySpecial = needle == '\'' || needle == '\"' || needle == '\\';

            State state = State.InSpecifiers;

            // Remembers which quote opened the literal, so that a ' inside "..." does not end it.
            Char openingLiteralTerminator = '\0';
            for( Int32 idx = 0; idx < format.Length; idx++ )
            {
                Char c = format[idx];
                switch( state )
                {
                // Outside quotes, a character is a specifier only if IsSpecifierChar accepts it;
                // anything else prints as-is. In "yyyy-MM-ddTHH", for example, 'T' matches as a
                // literal and 'd' as a specifier.
                case State.InSpecifiers:
                    if( IsSpecifierChar( c ) )
                    {
                        if( !needleIsInLiteral && c == needle ) return true;
                    }
                    else
                    {
                        if( needleIsInLiteral && c == needle ) return true;
                    }

                    if( c == '"' || c == '\'' )
                    {
                        openingLiteralTerminator = c;
                        state = State.InLiteral;
                    }
                    else if( c == '\\' )
                    {
                        state = State.InEscapedSpecifier;
                    }
                    break;
                // A backslash-escaped character is always literal. In "HH\h", for example, the
                // final 'h' never counts as a specifier.
                case State.InEscapedSpecifier:
                    if( needleIsInLiteral && c == needle ) return true;
                    state = State.InSpecifiers;
                    break;
                case State.InLiteral:
                    // Inside quotes, an ordinary needle matches directly. An unescaped quote or
                    // backslash is never content: it either ends the literal or starts an escape.
                    if( needleIsInLiteral && !needleIsAlreadySpecial && c == needle ) return true;
                    if( c == '\\' )
                    {
                        state = State.InEscapedLiteral;
                    }
                    else if( c == openingLiteralTerminator )
                    {
                        state = State.InSpecifiers;
                    }
                    break;
                case State.InEscapedLiteral:
                    // After a backslash inside quotes, only quote or backslash needles can match,
                    // because those are the characters that needed escaping.
                    if( needleIsInLiteral && needleIsAlreadySpecial && c == needle ) return true;
                    state = State.InLiteral;
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Characters outside this set, such as 'T', 'Z', 'u' or 'U', are treated as literal text
        /// by the scanner.
        /// </summary>
        private static Boolean IsSpecifierChar( Char c )
        {
            switch( c )
            {
            case '%':
            case '/':
            case ':':
            case 'F':
            case 'H':
            case 'K':
            case 'M':
            case 'd':
            case 'f':
            case 'g':
            case 'h':
            case 'm':
            case 's':
            case 't':
            case 'y':
            case 'z':
                return true;
            default:
                return false;
            }
        }
    }
}
