namespace Meldanor.Utility.IO
{
    /// <summary>How WriteIndentedLines treats blank lines.</summary>
    public enum EmptyLines
    {
        /// <summary>Write the line as it is (indented, with its white space).</summary>
        WriteIndentedWhiteSpaceLine,
        /// <summary>Write an empty line in its place.</summary>
        WriteIndentedLine,
        /// <summary>Skip null and empty lines; white-space lines are written.</summary>
        SkipNullEmpty
    }

    internal enum IndentedTextWriterState
    {
        AfterNewLine = 0,
        AfterIndent,
        AfterText
    }
}
