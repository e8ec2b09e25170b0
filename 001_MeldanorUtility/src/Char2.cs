namespace Meldanor.Utility
{
    public static class Char2
    {
        /// <summary>Returns true only for the Basic Latin upper-case letters 'A' to 'Z'.</summary>
        public static bool IsAsciiUpperLetter(char c) => char.IsAsciiLetterUpper(c);
    }
}
