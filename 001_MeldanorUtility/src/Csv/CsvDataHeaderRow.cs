namespace Meldanor.Utility.Csv
{
    /// <summary>Indicates if and how a header row is written before the rows of data.</summary>
    public enum CsvDataHeaderRow
    {
        /// <summary>No header row is written.</summary>
        NotGenerated,

        /// <summary>One header row with the column names.</summary>
        Names,

        /// <summary>One header row with each column name followed by its type name in parentheses.</summary>
        NamesAndTypes,

        /// <summary>A header row with the column names, then a second header row with the type names.</summary>
        NamesThenTypes
    }
}
