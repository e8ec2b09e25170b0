/*
 * Exercises CSV reading and writing, typed and enum column reads from data records,
 * name-to-ordinal maps, object-backed and wrapping data readers, schema-table building, a
 * connect-and-execute reader over in-memory SQLite, DataRow and DataTable helpers, and
 * SqlDataRecord setters. The private helpers build fresh inputs on every call, so each fact works
 * on its own forward-only reader. ReadCsv flattens every parsed field into "record,field:value"
 * text and returns the record count the parser reports. Most facts pair the expected output with
 * the exceptions, and often the exact messages, produced for null, mismatched or out-of-range
 * input.
 */
using System.Data;
using Meldanor.Utility.Csv;
using Meldanor.Utility.Data;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.Server;

namespace Meldanor.Utility.Tests
{
    public class FTests
    {
        /// <summary>
        /// With values 1 and 2, a column value of 2 reads as Green.
        /// </summary>
        public enum Color { Red = 1, Green = 2 }

        /// <summary>
        /// Holds a non-null int, a nullable reference and a nullable struct, covering the three
        /// null cases of the object reader.
        /// </summary>
        private sealed class Item
        {
            public int Id { get; set; }
            public string? Name { get; set; }
            public int? Score { get; set; }
        }

        /// <summary>
        /// Each params row is added in column order, Id then Name; with no rows, the schema still
        /// exists for ordinal and header tests.
        /// </summary>
        private static DataTable IdNameTable(params object[][] rows)
        {
            var dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Name", typeof(string));
            foreach (var row in rows) dt.Rows.Add(row);
            return dt;
        }

        /// <summary>
        /// The callback receives record index, field index, line, character position and value;
        /// only the record, field and value are kept.
        /// </summary>
        private static List<string> ReadCsv(string text, out int records)
        {
            var values = new List<string>();
            records = CsvReader.Read(new StringReader(text), (rec, field, line, ch, value) => values.Add($"{rec},{field}:{value}"));
            return values;
        }

        /// <summary>
        /// The second item leaves Name and Score null, so row 2 exercises both nullable columns; a
        /// new reader is built on each call because readers only move forward.
        /// </summary>
        private static ObjectDataReader<Item> ItemReader()
            => ObjectDataReaderMap.New(new[] { new Item { Id = 1, Name = "A", Score = 5 }, new Item { Id = 2 } })
                .Column("Id", x => x.Id).NullableTextColumn("Name", x => x.Name).Column("Score", x => x.Score)
                .CreateReader();

        [Fact]
        public void F1_CsvReaderRead()
        {
            // Doubled quotes inside a quoted field unescape to x "y", and the trailing CRLF does
            // not start a third record.
            Assert.Equal(new[] { "0,0:a", "0,1:b", "1,0:x \"y\"", "1,1:2" }, ReadCsv("a,b\r\n\"x \"\"y\"\"\",2\r\n", out var n));
            Assert.Equal(2, n);
            // ",," yields an empty field, a lone LF ends a record, and the last line without a
            // terminator is still counted.
            Assert.Equal(new[] { "0,0:a", "0,1:", "0,2:c", "1,0:d" }, ReadCsv("a,,c\nd", out n));
            Assert.Equal(2, n);
            ReadCsv("", out n);
            Assert.Equal(0, n);
            // The blank line between records produces no record, so the count is 2.
            ReadCsv("a\r\n\r\nb\r\n", out n);
            Assert.Equal(2, n);
            // A quoted empty field still forms a record with one empty value.
            Assert.Equal(new[] { "0,0:a", "1,0:" }, ReadCsv("a\n\"\"", out n));
            Assert.Equal(2, n);
        }

        [Fact]
        public void F1_CsvReaderErrors()
        {
            Assert.Throws<ArgumentNullException>(() => CsvReader.Read(null!, (_, _, _, _, _) => { }));
            Assert.Throws<ArgumentNullException>(() => CsvReader.Read(new StringReader("a"), null!));
            // The position and characters are part of the message.
            Assert.Equal("Invalid character in unquoted field. on line 0 position 1. Expected ',, \\r, \\n' but encountered '\"'.",
                Assert.Throws<CsvParseException>(() => ReadCsv("a\"b", out _)).Message);
            Assert.Equal("Encountered EOF while in quoted field value. on line 0 position 3.",
                Assert.Throws<CsvParseException>(() => ReadCsv("\"abc", out _)).Message);
        }

        [Fact]
        public void F1_CsvReaderAfterQuotedField()
        {
            // A quote after the closed quoted field and a space is an error, not an escaped quote.
            Assert.Equal("Invalid character after '\"'. on line 0 position 5. Expected ',, \\r, \\n' but encountered '\"'.",
                Assert.Throws<CsvParseException>(() => ReadCsv("\"ab\" \"cd\"\r\n", out _)).Message);
            // A space after a closing quote is tolerated before the comma, and the field value
            // stays "ab".
            Assert.Equal(new[] { "0,0:ab", "0,1:x" }, ReadCsv("\"ab\" ,x", out _));
        }

        [Fact]
        public void F2_CsvParseExceptionMessage()
        {
            // {0} receives no argument and renders empty. Expected concatenates the allowed
            // characters, while the message separates them with ", " and escapes \n and \t.
            var ex = new CsvParseException("Bad {0}", 3, 4, '\t', ',', '\n');
            Assert.Equal("Bad  on line 3 position 4. Expected ',, \\n' but encountered '\\t'.", ex.Message);
            Assert.Equal((3, 4, ",\n", '\t'), (ex.LineIndex, ex.CharIndex, ex.Expected, ex.Encountered));
            // A malformed format string makes the constructor itself throw FormatException.
            Assert.Throws<FormatException>(() => new CsvParseException("Bad {", 0, 0, 'x'));
        }

        [Fact]
        public void F3_WriteCsvRow()
        {
            var w = new StringWriter();
            // Under the default options, every string, the DateTime and the negative -1 are
            // quoted, while 12 and 3.5 are written bare; null becomes an empty field and the inner
            // quote is doubled.
            w.WriteCsvRow(new IConvertible?[] { "a b", 12, 3.5, null, "x\"y", -1, new DateTime(2024, 1, 2, 3, 4, 5), "plain" }!);
            Assert.Equal("\"a b\",12,3.5,,\"x\"\"y\",\"-1\",\"2024-01-02 03:04:05\",\"plain\"\r\n", w.ToString());

            w = new StringWriter();
            // The arguments are options, null text, then values: with None nothing is quoted, not
            // even "a b", and null becomes NULL.
            w.WriteCsvRow(EnquoteOptions.None, "NULL", "a b", "plain", null!, 7);
            Assert.Equal("a b,plain,NULL,7\r\n", w.ToString());

            w = new StringWriter();
            // With AllStrings and Excel, the leading-zero, "="-prefixed and dash-separated date
            // strings are written as ="…", while "hello" gets plain quotes.
            w.WriteCsvRow(EnquoteOptions.AllStrings | EnquoteOptions.Excel, null!, "00123", "=SUM(A1)", "hello", "2024-01-02");
            Assert.Equal("=\"00123\",=\"=SUM(A1)\",\"hello\",=\"2024-01-02\"\r\n", w.ToString());

            Assert.Throws<ArgumentNullException>(() => ((TextWriter)null!).WriteCsvRow(new IConvertible[] { 1 }));
            Assert.Throws<ArgumentNullException>(() => new StringWriter().WriteCsvRow((IEnumerable<IConvertible>)null!));
            Assert.Throws<ArgumentNullException>(() => TextWriterCsvExtensions.ShouldEnquote(null!));
        }

        [Fact]
        public async Task F4_WriteCurrentResultsetToCsv()
        {
            // DBNull becomes an empty field; the default header row quotes the column names.
            var dt = IdNameTable(new object[] { 1, "Ann" }, new object[] { 2, DBNull.Value });
            var w = new StringWriter();
            dt.CreateDataReader().WriteCurrentResultsetToCsv(w);
            Assert.Equal("\"Id\",\"Name\"\r\n1,\"Ann\"\r\n2,\r\n", w.ToString());

            w = new StringWriter();
            // NamesAndTypes writes "name (type)" in one row, and NamesThenTypes writes the types
            // as a second row.
            dt.CreateDataReader().WriteHeaderRowUsingSchemaTable(w, CsvDataHeaderRow.NamesAndTypes);
            Assert.Equal("\"Id (Int32)\",\"Name (String)\"\r\n", w.ToString());
            w = new StringWriter();
            dt.CreateDataReader().WriteHeaderRowUsingSchemaTable(w, CsvDataHeaderRow.NamesThenTypes);
            Assert.Equal("\"Id\",\"Name\"\r\n\"Int32\",\"String\"\r\n", w.ToString());

            var dt2 = new DataTable();
            dt2.Columns.Add("G", typeof(Guid));
            dt2.Columns.Add("B", typeof(byte[]));
            dt2.Rows.Add(Guid.Empty, new byte[] { 1, 2, 3 });
            w = new StringWriter();
            // NotGenerated suppresses the header. The Guid is written in braced form, and the byte
            // array also becomes a quoted text field.
            dt2.CreateDataReader().WriteCurrentResultsetToCsv(w, CsvDataHeaderRow.NotGenerated);
            Assert.Equal("\"{00000000-0000-0000-0000-000000000000}\",\"AQID\"\r\n", w.ToString());

            var path = Path.GetTempFileName();
            try
            {
                // The writer is disposed before the file is read back, so all output is flushed;
                // the finally block deletes the temp file even when the assertion fails.
                using (var sw = new StreamWriter(path))
                    await dt.CreateDataReader().WriteCurrentResultsetToCsvAsync(sw);
                Assert.Equal("\"Id\",\"Name\"\r\n1,\"Ann\"\r\n2,\r\n", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void F4_WriteCsvErrors()
        {
            Assert.Throws<ArgumentNullException>(() => ((IDataReader)null!).WriteCurrentResultsetToCsv(new StringWriter()));
            Assert.Throws<ArgumentNullException>(() => IdNameTable().CreateDataReader().WriteCurrentResultsetToCsv(null!));
            // The expected exception comes from the same factory, so comparing type and message
            // checks that an invalid mode is reported through it.
            var expected = EnumArgumentException.New((CsvDataHeaderRow)99, "mode");
            var ex = Assert.ThrowsAny<Exception>(() => IdNameTable().CreateDataReader().WriteHeaderRowUsingSchemaTable(new StringWriter(), (CsvDataHeaderRow)99));
            Assert.Equal((expected.GetType(), expected.Message), (ex.GetType(), ex.Message));
        }

        [Fact]
        public void F5_TypedColumnReads()
        {
            var r = IdNameTable(new object[] { 1, "Ann" }).CreateDataReader();
            r.Read();
            // GetInteger widens the int column to long.
            Assert.Equal(1, r.GetNullableInt32("Id"));
            Assert.Equal(1L, r.GetInteger("Id"));
            Assert.Equal("Ann", DataRecordExtensions.GetString(r, 1));
            // DBNull is not handed on as a convertible.
            Assert.Null(DataRecordExtensions.ToConvertibleOrNull(DBNull.Value));
            // TimeSpan does not implement IConvertible, so it is expected to be converted to its
            // text form, "01:30:00".
            Assert.Equal("01:30:00", DataRecordExtensions.ToConvertibleOrNull(TimeSpan.FromMinutes(90)));
        }

        [Fact]
        public void F5_TypedColumnReadErrors()
        {
            var r = IdNameTable(new object[] { 1, "Ann" }).CreateDataReader();
            r.Read();
            // A cast failure is wrapped in DataException naming the column, ordinal, both types
            // and the calling method; for an unknown column, only the name is given.
            var ex = Assert.Throws<DataException>(() => DataRecordExtensions.GetInt32(r, "Name"));
            Assert.StartsWith("DataReader consumer expected column \"Name\" (ordinal 1) to have type \"Int32\" but column actually has type \"String\" (String): Unable to cast", ex.Message);
            Assert.EndsWith("(columnName: \"Name\", columnIndex: 1, dataTypeName: String, fieldType: String, methodName: GetInt32)", ex.Message);
            Assert.EndsWith("(columnName: \"Nope\" )", Assert.Throws<DataException>(() => r.GetNullableInt32("Nope")).Message);
            Assert.Throws<ArgumentNullException>(() => ((IDataRecord)null!).GetNullableInt32("Id"));
        }

        [Fact]
        public void F6_EnumColumns()
        {
            var dt = new DataTable();
            dt.Columns.Add("c", typeof(int));
            dt.Columns.Add("s", typeof(string));
            dt.Rows.Add(2, "x");
            dt.Rows.Add(DBNull.Value, "y");
            var r = dt.CreateDataReader();
            r.Read();
            // GetInt32Enum reads through GetInt32, so a string column fails with GetInt32 in the
            // message. On the second row, DBNull gives null from the nullable variant.
            Assert.Equal(Color.Green, r.GetInt32Enum<Color>("c"));
            var ex = Assert.Throws<DataException>(() => r.GetInt32Enum<Color>("s"));
            Assert.Contains("to have type \"Int32\"", ex.Message);
            Assert.EndsWith("methodName: GetInt32)", ex.Message);
            r.Read();
            Assert.Null(r.GetNullableInt32Enum<Color>(0));
        }

        [Fact]
        public void F7_ColumnMap()
        {
            var r = IdNameTable().CreateDataReader();
            // Lookup ignores case by default, so "name" finds "Name" at ordinal 1.
            Assert.True(r.TryGetOrdinal("name", out var o));
            Assert.Equal(1, o);
            // Each option pair has its own cached map.
            Assert.False(r.TryGetOrdinal("name", out _, ignoreCase: false));
            // The next result set has other columns, so its map is built again.
            var ds = new DataSet();
            ds.Tables.Add(IdNameTable());
            ds.Tables.Add().Columns.Add("name");
            var rs = ds.CreateDataReader();
            // This call builds and caches the first result set's map; after NextResult, "name" is
            // the only column, at 0.
            rs.TryGetOrdinal("name", out o);
            rs.NextResult();
            Assert.True(rs.TryGetOrdinal("name", out o));
            Assert.Equal(0, o);

            var dt = new DataTable();
            dt.Columns.Add("a");
            dt.Columns.Add("A");
            // "a" and "A" clash under case-insensitive matching. Allowing duplicates keeps the
            // first ordinal, 0, while the default rejects "A" at ordinal 1 and attaches the names
            // to Data.
            Assert.Equal(0, dt.CreateDataReader().GetOrdinalMap(allowDuplicateColumnNames: true)["a"]);
            var ex = Assert.Throws<DataException>(() => DataRecordWeakColumnMap.GetColumnNameOrdinalMap(dt.CreateDataReader()));
            Assert.Equal("Encountered duplicate column name(s):\r\nName: \"A\", Ordinal: 1", ex.Message);
            Assert.NotNull(ex.Data["duplicateColumnNames"]);
            Assert.Throws<ArgumentNullException>(() => DataRecordWeakColumnMap.GetColumnNameOrdinalMap(null!));
        }

        [Fact]
        public void F8_ObjectDataReader()
        {
            var r = ItemReader();
            // The reader has 2 rows and 3 mapped columns. On row 2, Name and Score are null and
            // GetValue returns DBNull.Value.
            Assert.Equal((true, 2, 3), (r.HasRows, r.RowCount, r.FieldCount));
            r.Read();
            r.Read();
            // A NULL nullable struct column reads as DBNull.
            Assert.True(r.IsDBNull(1) && r.IsDBNull(2));
            Assert.Equal(DBNull.Value, r.GetValue(2));

            var w = new StringWriter();
            ItemReader().WriteCurrentResultsetToCsv(w);
            Assert.Equal("\"Id\",\"Name\",\"Score\"\r\n1,\"A\",5\r\n2,,\r\n", w.ToString());

            var schema = ItemReader().GetSchemaTable2();
            // A non-nullable int column disallows DBNull, while nullable text allows it with
            // ColumnSize -1; the builder's extra true argument marks the column as key and unique.
            Assert.Equal((typeof(int), false), (schema[0].DataType, schema[0].AllowDBNull));
            Assert.Equal((true, -1), (schema[1].AllowDBNull, schema[1].ColumnSize));
            var key = new ObjectDataReaderMapBuilder<Item>()
                .Column("Id", ObjectColumnType.SimpleObjectColumnType.NotNullable, true, x => x.Id)
                .CreateReader(new Item[0]).GetSchemaTable2()[0];
            Assert.Equal((true, true), (key.IsKey, key.IsUnique));
        }

        [Fact]
        public void F8_ObjectDataReaderErrors()
        {
            // A whitespace column name is rejected with ArgumentNullException, and a map without
            // columns cannot be created.
            Assert.Throws<ArgumentNullException>(() => new ObjectDataReaderMapBuilder<Item>().Column(" ", x => x.Id));
            Assert.Equal("Columns list cannot be empty. (Parameter 'columns')",
                Assert.Throws<ArgumentException>(() => new ObjectDataReaderMapBuilder<Item>().CreateMap()).Message);
            var r = ItemReader();
            r.Read();
            // GetString on an int column goes through GetFieldValue, which names both types.
            Assert.Equal("The type of column 0 is System.Int32, but the GetFieldValue caller expected System.String.",
                Assert.Throws<InvalidOperationException>(() => r.GetString(0)).Message);
        }

        [Fact]
        public void F8_ObjectDataRecordOffsetPastEnd()
        {
            // An offset past the end of the value copies nothing.
            var chars = new SingleObjectDataRecord<string>(new ObjectDataReaderMapBuilder<string>().NonNullTextColumn("S", x => x).CreateMap(), "hello");
            // Both values have 5 elements, so data offset 7 lies past the end and 0 is returned.
            Assert.Equal(0, chars.GetChars(0, 7, new char[3], 0, 3));
            var bytesMap = new ObjectDataReaderMap<byte[]>(new[] { new FuncObjectColumn<byte[], byte[]>(0, "B", ObjectColumnType.SimpleObjectColumnType.NotNullable, false, x => x) });
            Assert.Equal(0, new SingleObjectDataRecord<byte[]>(bytesMap, new byte[5]).GetBytes(0, 7, new byte[3], 0, 3));
        }

        [Fact]
        public void F9_SchemaTable()
        {
            // The decimal row keeps precision 18 and scale 2 with ColumnSize -1. The builder then
            // refuses a second Build and any row added afterwards.
            var b = SchemaTableBuilder.Create().AddSchemaTableDataRow("B", 1, typeof(decimal), false, numPrecision: 18, numScale: 2);
            var col = new SchemaColumn(b.Build().Rows[0]);
            Assert.Equal((-1, (short?)18, (short?)2, (bool?)true), (col.ColumnSize, col.NumericPrecision, col.NumericScale, col.IsReadOnly));
            Assert.Throws<InvalidOperationException>(() => b.Build());
            Assert.Throws<InvalidOperationException>(() => b.AddSchemaTableDataRow("C", 2, typeof(int), true));

            // A DataTable reader's schema reports ColumnSize -1 and allows DBNull for the single
            // Id column.
            var c = Assert.Single(new DataTable { Columns = { { "Id", typeof(int) } } }.CreateDataReader().GetSchemaTable2());
            Assert.Equal(("Id", 0, typeof(int), (int?)-1, true), (c.ColumnName, c.ColumnOrdinal, c.DataType, c.ColumnSize, c.AllowDBNull));
            // A reader whose GetSchemaTable returns null makes GetSchemaTable2 throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new NoSchemaReader().GetSchemaTable2());
        }

        private sealed class NoSchemaReader() : DataReaderDataReader(new DataTable().CreateDataReader(), false, false)
        {
            public override DataTable? GetSchemaTable() => null;
        }

        [Fact]
        public void F10_WrapReaders()
        {
            // The schema table has one row per column, so 2.
            var r = new DataReaderDataReader(IdNameTable(new object[] { 1, "a" }, new object[] { 2, "b" }).CreateDataReader(), false, true);
            Assert.True(r.HasRows);
            Assert.True(r.Read() && r.Read());
            Assert.Equal(2, r.GetSchemaTable()!.Rows.Count);

            // leaveOpen keeps the wrapped reader open.
            var inner = IdNameTable().CreateDataReader();
            // With leaveOpen, disposing the proxy leaves the inner reader open.
            new ProxyDbDataReader(inner, leaveOpen: true).Dispose();
            Assert.False(inner.IsClosed);

            var items = new[] { new Item { Id = 1 }, new Item { Id = 2 } };
            var map = new ObjectDataReaderMapBuilder<Item>().Column("Id", x => x.Id).CreateMap();
            // Enumerating the reader yields one DbDataRecord per item.
            Assert.Equal(2, new ObjectDbDataReader<Item>(map, items).Cast<System.Data.Common.DbDataRecord>().Count());
            Assert.Throws<ArgumentNullException>(() => new ProxyDbDataReader(null!, false));
        }

        [Fact]
        public async Task F11_QuickDbDataReader()
        {
            // The two statements give two result sets; SQLite returns the integer 1 as Int64.
            // ResultSetIndex moves from 0 to 1, then to 2 after the failed NextResult.
            using (var q = await QuickDbDataReader.CreateConnectExecuteAsync<SqliteConnection, SqliteCommand, SqliteDataReader>(
                "Data Source=:memory:", "select 1 as x,'a' as y; select 2;"))
            {
                Assert.True(q.Read());
                Assert.Equal((1L, "a"), (q.GetInt64(0), q.GetString(1)));
                Assert.Equal(0, q.ResultSetIndex);
                Assert.True(q.NextResult());
                Assert.Equal(1, q.ResultSetIndex);
                Assert.False(q.NextResult());
                Assert.Equal(2, q.ResultSetIndex);
                Assert.Throws<NotSupportedException>(() => q.GetDateTimeOffset(0));
                // The implicit conversion hands back the same wrapped instance as DataReader.
                SqliteDataReader inner = q;
                Assert.Same(q.DataReader, inner);
            }
        }

        [Fact]
        public async Task F11_QuickDbDataReaderArguments()
        {
            // A whitespace connection string is rejected before any connection is attempted.
            var ex = await Assert.ThrowsAsync<ArgumentException>(() => QuickDbDataReader.CreateConnectExecuteAsync(" ", "select 1"));
            Assert.Equal(("connectionString", "String argument value cannot be null, empty or whitespace. A non-empty whitespace string was provided. (Parameter 'connectionString')"), (ex.ParamName, ex.Message));
        }

        [Fact]
        public void F12_DataRowAndTable()
        {
            var row = IdNameTable(new object[] { 1, "Ann" }).Rows[0];
            Assert.Equal("Ann", row.RequireValue<string>("Name"));
            // A missing column yields the supplied default instead of throwing.
            Assert.Equal("def", row.GetValueOrDefault<string>("Missing", "def"));

            var dt = new DataTable();
            dt.Columns.AddAutoIncrement("Id");
            dt.Columns.Add2("N", typeof(string), false, maxLength: 10, defaultValue: "z");
            // Passing null for Id lets auto-increment assign 1, then 2; the empty row takes N's
            // default, "z".
            dt.Rows.Add(null, "q");
            dt.Rows.Add();
            Assert.Equal("1:q 2:z", string.Join(" ", dt.AsCollection().Select(r => r["Id"] + ":" + r["N"])));
            Assert.Equal(2, dt.AsCollection().Count);

            // Setting null stores DBNull, so RequireValue then fails with the message checked
            // below.
            row.SetNullableValue<string>("Name", null);
            Assert.Equal("Expected a non-NULL value of type System.String in column \"Name\", but DataRow.IsNull indicated a NULL value.",
                Assert.Throws<InvalidOperationException>(() => row.RequireValue<string>("Name")).Message);
            Assert.Throws<ArgumentNullException>(() => ((DataRow)null!).RequireValue<string>("Name"));
        }

        [Fact]
        public void F13_SqlDataRecordSetNullable()
        {
            var rec = new SqlDataRecord(new SqlMetaData("a", SqlDbType.Int), new SqlMetaData("b", SqlDbType.NVarChar, 20));
            // A null int becomes DBNull in the record, while a non-null string is stored as given.
            rec.SetNullableInt32(0, null);
            rec.SetNullableString(1, "hi");
            Assert.True(rec.IsDBNull(0));
            Assert.Equal("hi", rec.GetString(1));
            Assert.Throws<ArgumentNullException>(() => ((SqlDataRecord)null!).SetNullableInt32(0, 1));
        }
    }
}
