using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Meldanor.Utility.Data;

namespace Meldanor.Utility.Csv;

/// <summary>
/// Contains extension methods for the <see cref="IDataReader"/> interface for writing data as comma-separated values.
/// </summary>
public static class CsvDataReaderExtensions
{
    /// <summary>
    /// Fetches all of the remaining rows of the current resultset from the given <see cref="IDataReader"/> and writes
    /// them to the given <see cref="TextWriter"/> as comma -separated values.
    /// </summary>
    /// <param name="dataReader">The data source to use for the flow, fully initialized, positioned at the start of an
    /// unread resultset, and with at least one column (an exception is raised if <see cref="IDataRecord.FieldCount"/>
    /// is 0).</param>
    /// <param name="textWriter">The data sink to use for the flow.</param>
    /// <param name="header">A <see cref="CsvDataHeaderRow"/> value indicating if and how a header row should be
    /// generated in the <see cref="TextWriter"/> prior to writing rows of data.</param>
    public static void WriteCurrentResultsetToCsv(this IDataReader dataReader, TextWriter textWriter, CsvDataHeaderRow header = CsvDataHeaderRow.Names)
    {
        if (dataReader == null)
        {
            throw new ArgumentNullException(nameof(dataReader));
        }

        if (textWriter == null)
        {
            throw new ArgumentNullException(nameof(textWriter));
        }

        WriteHeaderRowUsingSchemaTable(dataReader, textWriter, header);

        // Acquire the working buffers once, in advance...
        var rowValueBuffer = new object[dataReader.FieldCount];
        var convBuffer = new IConvertible[dataReader.FieldCount];
        while (dataReader.Read())
        {
            WriteCurrentResultToCsv(dataReader, textWriter, rowValueBuffer, convBuffer);
        }
    }
    private static void WriteCurrentResultToCsv(this IDataReader dataReader, TextWriter textWriter, object[] rowValueBuffer, IConvertible[] convBuffer)
    {
        var okFieldCount = DataRecordExtensions.GetValuesAsIConvertible(
            dataReader,
            convBuffer,
            rowValueBuffer,
            out _);
        var itemsRead = from n in Enumerable.Range(0, okFieldCount) select convBuffer[n];

        textWriter.WriteCsvRow(itemsRead);
    }

    /// <summary>
    /// Asynchronously fetches all of the remaining rows of the current resultset from the given
    /// <see cref="DbDataReader"/> and writes them to the given <see cref="TextWriter"/> as comma -separated values.
    /// </summary>
    /// <param name="dataReader">The data source to use for the flow, fully initialized, positioned at the start of an
    /// unread resultset, and with at least one column (an exception is raised if <see cref="IDataRecord.FieldCount"/>
    /// is 0).</param>
    /// <param name="textWriter">The data sink to use for the flow.</param>
    /// <param name="header">A <see cref="CsvDataHeaderRow"/> value indicating if and how a header row should be
    /// generated in the <see cref="TextWriter"/> prior to writing rows of data.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/> that the awaited operation should observe.
    /// </param>
    /// <remarks>
    /// <para>
    /// This async method asynchronously fetches rows from the given <see cref="DbDataReader"/> and buffers them as
    /// comma-separated lines in an internal <see cref="StringBuilder"/>, asynchronously writing the buffered text to
    /// <paramref name="textWriter"/> each time it reaches a threshold to allow for other async operations to run in
    /// the meantime.
    /// </para>
    /// <para>
    /// If <paramref name="textWriter"/> is a <see cref="StringWriter"/>, the data is written synchronously instead.
    /// If it is a <see cref="StreamWriter"/>, the size of its character buffer is used as the threshold.
    /// </para>
    /// </remarks>
    public static async Task WriteCurrentResultsetToCsvAsync(
        this DbDataReader dataReader,
        TextWriter textWriter,
        CsvDataHeaderRow header = CsvDataHeaderRow.Names,
        CancellationToken cancellationToken = default)
    {
        if (dataReader == null)
        {
            throw new ArgumentNullException(nameof(dataReader));
        }

        if (textWriter == null)
        {
            throw new ArgumentNullException(nameof(textWriter));
        }

        if (textWriter is StringWriter)
        {
            // Pointless...
            dataReader.WriteCurrentResultsetToCsv(textWriter, header);
            return;
        }

        // The preferred threshold of characters to be stored in the StringBuilder before flushing to the TextWriter
        // as an attempt to strike a balance between conserving memory and reducing interop calls.
        var bufferThreshold = 4096;
        if (textWriter is StreamWriter sw &&
            sw.TryGetCharBufferInfo(out var streamWriterThreshold, out _))
        {
            // Use the StreamWriter's character buffer capacity as the threshold.
            bufferThreshold = streamWriterThreshold;
        }
        
        // Preallocate the capacity of the StringBuilder with the initial buffer 1:1 since we'll be flushing the buffer
        // to a Stream after exceeding the proposed threshold.
        var sb = new StringBuilder(bufferThreshold);
        using (var stringWriter = new StringWriter(sb, CultureInfo2.InvariantCultureWithIso8601))
        {
            WriteHeaderRowUsingSchemaTable(dataReader, stringWriter, header);

            // Check to see if we've reached our threshold and need to flush our buffered data to the stream and
            // reset the StringBuilder's length counter...

            if (sb.Length >= bufferThreshold)
            {
                // The buffer has exceeded our desired threshold; flush it to the TextWriter and clear the buffer...

                await sb.WriteToTextWriterAsync(textWriter, cancellationToken)
                    .ConfigureAwait(false);
                sb.Length = 0;
            }

            // Acquire the working buffers once, in advance...
            var rowValueBuffer = new object[dataReader.FieldCount];
            var convBuffer = new IConvertible[dataReader.FieldCount];

            // Loop over the asynchronously fetched rows, processing results as we go...
            while (await dataReader.ReadAsync(cancellationToken)
                .ConfigureAwait(false))
            {
                // Load the record's values...
                var okFieldCount = dataReader.GetValuesAsIConvertible(
                    convBuffer,
                    rowValueBuffer,
                    out _);
                var itemsRead = from n in Enumerable.Range(0, okFieldCount) select convBuffer[n];

                stringWriter.WriteCsvRow(itemsRead);

                // Check to see if we've reached our threshold and need to flush our buffered data to the stream and
                // reset the StringBuilder's length counter...

                if (sb.Length >= bufferThreshold)
                {
                    // The buffer has exceeded our desired threshold; flush it to the TextWriter and clear the
                    // buffer...

                    await sb.WriteToTextWriterAsync(textWriter, cancellationToken)
                        .ConfigureAwait(false);
                    sb.Length = 0;
                }
            }

            // Flush and clear any remaining data characters from the buffer at this point now that every row in
            // the current resultset has been exhausted...
            await sb.WriteToTextWriterAsync(textWriter, cancellationToken)
                .ConfigureAwait(false);
            sb.Length = 0;
        }
    }

    /// <summary>
    /// Writes a header describing the column names and (optionally) data types for each unique column present in the
    /// given <see cref="IDataReader"/> as a single comma separated list using <see cref="TextWriterCsvExtensions.WriteCsvRow(TextWriter, IEnumerable{IConvertible}, IFormatProvider?, EnquoteOptions, string?)"/>.
    /// </summary>
    /// <param name="dbDataReader">The open <see cref="IDataReader"/> to derive the header from.</param>
    /// <param name="textWriter">The <see cref="TextWriter"/> to write the CSV header line to.</param>
    /// <param name="mode">A <see cref="CsvDataHeaderRow"/> value indicating how the table header should be
    /// structured.</param>
    public static void WriteHeaderRowUsingSchemaTable(this IDataReader dbDataReader, TextWriter textWriter, CsvDataHeaderRow mode)
    {
        if (dbDataReader == null)
        {
            throw new ArgumentNullException(nameof(dbDataReader));
        }

        if (textWriter == null)
        {
            throw new ArgumentNullException(nameof(textWriter));
        }

        if (mode == CsvDataHeaderRow.NotGenerated)
        {
            return;
        }

        var table = dbDataReader.GetSchemaTable2();

        switch (mode)
        {
            case CsvDataHeaderRow.Names:
                textWriter.WriteCsvRow(from c in table select c.ColumnName);
                break;

            case CsvDataHeaderRow.NamesAndTypes:
                textWriter.WriteCsvRow(from c in table select $"{c.ColumnName} ({c.DataType.Name})");
                break;

            case CsvDataHeaderRow.NamesThenTypes:
                textWriter.WriteCsvRow(from c in table select c.ColumnName);
                textWriter.WriteCsvRow(from c in table select c.DataType.Name);
                break;

            default:
                throw EnumArgumentException.New(mode, nameof(mode));
        }
    }

    /// <summary>
    /// Writes a header describing the column names and (optionally) data types for each unique column present in the
    /// given <see cref="IDataReader"/> as a single comma separated list using <see cref="TextWriterCsvExtensions.WriteCsvRow(TextWriter, IEnumerable{IConvertible}, IFormatProvider?, EnquoteOptions, string?)"/>.
    /// </summary>
    /// <typeparam name="TProviderType">The <see cref="Enum"/> type the provider type field of each column is mapped
    /// to when writing its type name.</typeparam>
    /// <param name="dbDataReader">The open <see cref="IDataReader"/> to derive the header from.</param>
    /// <param name="textWriter">The <see cref="TextWriter"/> to write the CSV header line to.</param>
    /// <param name="mode">A <see cref="CsvDataHeaderRow"/> value indicating how the table header should be
    /// structured.</param>
    public static void WriteHeaderRowUsingSchemaTable<TProviderType>(this IDataReader dbDataReader, TextWriter textWriter, CsvDataHeaderRow mode)
        where TProviderType : struct, Enum
    {
        if (dbDataReader == null)
        {
            throw new ArgumentNullException(nameof(dbDataReader));
        }

        if (textWriter == null)
        {
            throw new ArgumentNullException(nameof(textWriter));
        }

        if (mode == CsvDataHeaderRow.NotGenerated)
        {
            return;
        }

        var table = dbDataReader.GetSchemaTable2();

        switch (mode)
        {
            case CsvDataHeaderRow.Names:
                textWriter.WriteCsvRow(from c in table select c.ColumnName);
                break;

            case CsvDataHeaderRow.NamesAndTypes:
                textWriter.WriteCsvRow(from c in table select $"{c.ColumnName} ({c.GetColumnProviderTypeName<TProviderType>()})");
                break;

            case CsvDataHeaderRow.NamesThenTypes:
                textWriter.WriteCsvRow(from c in table select c.ColumnName);
                textWriter.WriteCsvRow(from c in table select c.GetColumnProviderTypeName<TProviderType>());
                break;

            default:
                throw EnumArgumentException.New(mode, nameof(mode));
        }
    }

    /// <summary>
    /// Gets the serialized text of the given <see cref="SchemaColumn.ProviderType"/> mapped to the
    /// <see cref="Enum"/> type <typeparamref name="TProviderType"/> as serialized by <see cref="EnumTextExtensions.GetSerializedString{TEnum}(TEnum)"/>.
    /// </summary>
    /// <typeparam name="TProviderType">The <see cref="Enum"/> type the provider type value is expected to
    /// map to.</typeparam>
    /// <param name="col">The <see cref="SchemaColumn"/> to get the <see cref="SchemaColumn.ProviderType"/> serialized
    /// value from.</param>
    /// <returns>A <see cref="string"/> representing the serialized value of the column's provider type.</returns>
    private static string GetColumnProviderTypeName<TProviderType>(this SchemaColumn col)
        where TProviderType : struct, Enum
    {
        return EnumTraits<TProviderType>.FromInt64(col.ProviderType).GetSerializedString();
    }
}
