using System;

namespace Meldanor.Utility
{
    /// <summary>Controls which values <see cref="TextWriterCsvExtensions"/> encloses in quotes.</summary>
    [Flags]
    public enum EnquoteOptions
    {
        /// <summary>Only values that need quotes are enclosed.</summary>
        None          = 0,

        /// <summary>Every string value is enclosed.</summary>
        AllStrings    = 1,

        /// <summary>Every non-string value is enclosed.</summary>
        AllNonStrings = 2,

        /// <summary>Enclosed values are written in Excel's <c>="…"</c> form where Excel would otherwise reinterpret them.</summary>
        Excel         = 4
    }
}
