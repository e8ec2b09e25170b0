/*
 * Builds an exception that records where a CSV parse failed and which characters were involved,
 * and folds that detail into the message text. The constructors that take a position call a static
 * ExpandMessage overload before the base constructor runs, so the message is fixed once the object
 * is built. The richer overload turns each character into readable text through GetPrintable and
 * GetPrintableStringForControlCharacter. The four detail properties are written to serialization
 * data and read back under matching key names, so GetObjectData and the protected constructor must
 * stay in step.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
namespace Meldanor.Utility.Csv
{
    /// <summary>
    /// An <see cref="Exception"/> that is thrown when a Csv formatting error is encountered during parsing.
    /// </summary>
    [Serializable]
    public class CsvParseException : Exception
    {
        /// <summary>
        /// Uses -1 for both indexes to mean no position; the message-only and inner-exception
        /// constructors leave both indexes at 0 instead.
        /// </summary>
        public CsvParseException()
        {
            LineIndex = -1;
            CharIndex = -1;
        }

        public CsvParseException(string message) : base(message) { }

        public CsvParseException(string message, int lineIndex, int charIndex)
            : base(ExpandMessage(message, lineIndex, charIndex))
        {
            LineIndex = lineIndex;
            CharIndex = charIndex;
        }

        /// <summary>
        /// The message is used as a composite format string, and the position and character detail
        /// is inserted at its {0} placeholder. A message without {0} drops that detail, and
        /// unbalanced braces make string.Format throw FormatException.
        /// </summary>
        public CsvParseException(string message, int lineIndex, int charIndex, char encountered, params char[] expected)
            : base(ExpandMessage(message, expected, encountered, lineIndex, charIndex))
        {
            LineIndex = lineIndex;
            CharIndex = charIndex;
            Expected = new string(expected);
            Encountered = encountered;
        }

        public CsvParseException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// The keys must match those written in GetObjectData; each Get call throws
        /// SerializationException if its key is absent.
        /// </summary>
        protected CsvParseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Encountered = info.GetChar("Encountered");
            Expected = info.GetString("Expected");
            LineIndex = info.GetInt32("LineIndex");
            CharIndex = info.GetInt32("CharIndex");

        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            if (info != null)
            {
                // These keys are what the protected constructor reads back, so renaming one here
                // requires the same change there.
                info.AddValue("Encountered", Encountered);
                info.AddValue("Expected", Expected);
                info.AddValue("LineIndex", LineIndex);
                info.AddValue("CharIndex", CharIndex);
            }
        }

        static string ExpandMessage(string message, int lineIdx, int charIdx)
            => message + string.Format(CultureInfo.InvariantCulture, " on line {0} position {1}.", lineIdx, charIdx);

        static string ExpandMessage(string message, char[] expected, char encountered, int lineIdx, int charIdx)
        {
            string expectedStr = GetPrintable(expected);
            string encounteredStr = GetPrintable(encountered);
            return string.Format(CultureInfo.InvariantCulture, message, string.Format(CultureInfo.InvariantCulture, " on line {0} position {1}. Expected '{2}' but encountered '{3}'.", lineIdx, charIdx, expectedStr, encounteredStr));
        }

        /// <summary>
        /// Gets the character that was encountered instead of a the <see cref="CsvParseException.Expected"/> value.
        /// </summary>
        public char Encountered { get; }
        /// <summary>
        /// Gets the string of characters that were expected.
        /// </summary>
        public string Expected { get; }
        /// <summary>
        /// Gets the zero-based index of the line where the character <see cref="CsvParseException.Encountered"/> was encountered.
        /// </summary>
        public int LineIndex { get; }
        /// <summary>
        /// Gets the zero-based index of the char where the character <see cref="CsvParseException.Encountered"/> was encountered.
        /// </summary>
        public int CharIndex { get; }

        /// <summary>
        /// Joins the characters in input order with ", " between them; an empty array yields an
        /// empty string, so the message then shows ''.
        /// </summary>
        static string GetPrintable(params char[] chars)
        {
            var sb = new StringBuilder();

            bool first = true;
            foreach (char ch in chars)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(", ");
                }

                // A null result means the character is printable and is appended unchanged.
                string str = GetPrintableStringForControlCharacter(ch);
                if (str != null)
                {
                    sb.Append(str);
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns null for any character that char.IsControl rejects. Codes 0 to 31 map to fixed
        /// escape names, and other control characters fall to the default case.
        /// </summary>
        static string GetPrintableStringForControlCharacter(char c)
        {
            if (!char.IsControl(c))
            {
                return null;
            }

            // Converting to int lets the cases use numeric codes, and the default case reuses the
            // same number for its text.
            int i = c;
            switch (i)
            {
                case 0: return @"\0";
                case 1: return @"\{SOH}";
                case 2: return @"\{STX}";
                case 3: return @"\{ETX}";
                case 4: return @"\{EOT}";
                case 5: return @"\{ENQ}";
                case 6: return @"\{ACK}";
                case 7: return @"\{BEL}";
                case 8: return @"\{BS}";
                case 9: return @"\t";
                case 10: return @"\n";
                case 11: return @"\{VT}";
                case 12: return @"\{FF}";
                case 13: return @"\r";
                case 14: return @"\{SO}";
                case 15: return @"\{SI}";
                case 16: return @"\{DLE}";
                case 17: return @"\{DC1}";
                case 18: return @"\{DC2}";
                case 19: return @"\{DC3}";
                case 20: return @"\{DC4}";
                case 21: return @"\{NAK}";
                case 22: return @"\{SYN}";
                case 23: return @"\{ETB}";
                case 24: return @"\{CAN}";
                case 25: return @"\{EM}";
                case 26: return @"\{SUB}";
                case 27: return @"\{ESC}";
                case 28: return @"\{FS}";
                case 29: return @"\{GS}";
                case 30: return @"\{RS}";
                case 31: return @"\{US}";
                // Control characters above 31 are written as their code, formatted by FmtInv and
                // wrapped in \{ and }.
                default: return @"\{" + i.FmtInv() + "}";
            }
        }
    }
}
