using System;
using System.Data;
using System.IO;

namespace Meldanor.Utility.Csv;

[Obsolete($"This type appears to have no legitimate purpose other than using a single `using` block for two objects"
    + $" at once - which is silly. This type will be removed at some point after Meldanor.Utility 34.0.0.")]
public sealed class DataReaderCsvWriterAdapter : IDisposable
{
    private readonly TextWriter textWriter;

    private readonly IDataReader dataReader;

    private readonly bool closeTextWriter;

    private readonly bool closeDataReader;

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    /// <param name="textWriter">The <see cref="TextWriter"/> to serve as the data sink for the text/CSV serializer.
    /// </param>
    /// <param name="dataReader">The <see cref="IDataReader"/> to use as the data source for the text/CSV serializer.
    /// </param>
    /// <param name="closeTextWriter"><see langword="true"/> if the <see cref="TextWriter"/> should be closed when this
    /// instance is disposed; otherwise, <see langword="false"/> if it's the responsibility of the caller to close it
    /// manually.</param>
    /// <param name="closeDataReader"><see langword="true"/> if the <see cref="IDataReader"/> should be closed when this
    /// instance is disposed; otherwise, <see langword="false"/> if it's the responsibility of the caller to close it
    /// manually.</param>
    /// <exception cref="ArgumentNullException">At least one of <paramref name="textWriter"/> or <paramref
    /// name="dataReader"/> was <see langword="null"/>.</exception>
    public DataReaderCsvWriterAdapter(TextWriter textWriter, IDataReader dataReader, bool closeTextWriter, bool closeDataReader)
    {
        this.textWriter = textWriter ?? throw new ArgumentNullException(nameof(textWriter));
        this.dataReader = dataReader ?? throw new ArgumentNullException(nameof(dataReader));

        this.closeTextWriter = closeTextWriter;
        this.closeDataReader = closeDataReader;
    }

    /// <summary>
    /// Causes the associated <see cref="TextWriter"/> and <see cref="IDataReader"/> to invoke their respective
    /// <c>Close</c> methods depending on the values specified during construction.
    /// </summary>
    public void Dispose()
    {
        try
        {
            if (closeDataReader)
            {
                dataReader.Close();
            }
        }
        finally
        {
            if (closeTextWriter)
            {
                textWriter.Close();
            }
        }
    }
}
