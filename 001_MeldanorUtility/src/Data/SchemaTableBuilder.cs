/*
 * Builds a DataTable that has the same shape as a data reader's schema table. Create defines a
 * fixed set of standard and optional schema columns, with default values for several of them, and
 * hands the table to a private constructor. The constructor caches the columns that rows are
 * written to. Rows are then appended one described column at a time. Build hands out the table
 * exactly once, and after that the IsBuilt flag makes further adds and builds throw.
 * CreateSchemaTable runs that whole sequence for an IObjectDataReaderMap, producing one row per
 * mapped column.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Meldanor.Utility.Data
{
    public class SchemaTableBuilder
    {
        public static SchemaTableBuilder Create()
        {
            // An invariant Locale keeps string comparison and sorting within the table independent
            // of the current thread's culture.
            DataTable t = new DataTable( "SchemaTable" ) { Locale = CultureInfo.InvariantCulture };

            // Names are from https://learn.microsoft.com/en-us/dotnet/api/system.data.schematablecolumn

            DataColumn colColumnName = new DataColumn( SchemaTableColumn.ColumnName, typeof(String) );
            DataColumn colColumnOrdinal = new DataColumn( SchemaTableColumn.ColumnOrdinal, typeof(Int32) );
            // Because of this default, a row that never sets ColumnSize holds -1 rather than
            // DBNull.
            DataColumn colColumnSize = new DataColumn( SchemaTableColumn.ColumnSize, typeof(Int32) ) { DefaultValue = -1 }; // -1 == `NOT_SPECIFIED`
            // NumericPrecision and NumericScale have no default, so they stay DBNull unless a
            // value is passed in.
            DataColumn colNumericPrecision = new DataColumn( SchemaTableColumn.NumericPrecision, typeof(Int16) );
            DataColumn colNumericScale = new DataColumn( SchemaTableColumn.NumericScale, typeof(Int16) );
            DataColumn colDataType = new DataColumn( SchemaTableColumn.DataType, typeof(Type) );
            DataColumn colProviderType = new DataColumn( SchemaTableColumn.ProviderType, typeof(Int32) );
            DataColumn colIsLong = new DataColumn( SchemaTableColumn.IsLong, typeof(Boolean) ) { DefaultValue = false };
            DataColumn colAllowDBNull = new DataColumn( SchemaTableColumn.AllowDBNull, typeof(Boolean) );
            // AddSchemaTableDataRow never writes IsReadOnly, so every row built here reports true.
            DataColumn colIsReadOnly = new DataColumn( SchemaTableOptionalColumn.IsReadOnly, typeof(Boolean) ) { DefaultValue = true };
            DataColumn colIsRowVersion = new DataColumn( SchemaTableOptionalColumn.IsRowVersion, typeof(Boolean) ) { DefaultValue = false };
            DataColumn colIsUnique = new DataColumn( SchemaTableColumn.IsUnique, typeof(Boolean) );
            DataColumn colIsKeyColumn = new DataColumn( SchemaTableColumn.IsKey, typeof(Boolean) );
            DataColumn colIsAutoIncrement = new DataColumn( SchemaTableOptionalColumn.IsAutoIncrement, typeof(Boolean) ) { DefaultValue = false };

            // NOTE: Not all of the columns are added.

            t.Columns.Add( colColumnName );
            t.Columns.Add( colColumnOrdinal );
            t.Columns.Add( colColumnSize );
            t.Columns.Add( colNumericPrecision );
            t.Columns.Add( colNumericScale );
            t.Columns.Add( colDataType );
            t.Columns.Add( colProviderType );
            t.Columns.Add( colIsLong );
            t.Columns.Add( colAllowDBNull );
            t.Columns.Add( colIsReadOnly );
            t.Columns.Add( colIsRowVersion );
            t.Columns.Add( colIsUnique );
            t.Columns.Add( colIsKeyColumn );
            t.Columns.Add( colIsAutoIncrement );
            // The constructor does not cache the columns added from here on, and no row write
            // targets them. Each row therefore holds their default value, or DBNull where no
            // default is set.
            t.Columns.Add( new DataColumn( SchemaTableColumn.NonVersionedProviderType,  typeof(Int32)   ) );
            t.Columns.Add( new DataColumn( SchemaTableColumn.IsExpression,              typeof(Boolean) ) { DefaultValue = false } );
            t.Columns.Add( new DataColumn( SchemaTableColumn.IsAliased,                 typeof(Boolean) ) { DefaultValue = false } );
            t.Columns.Add( new DataColumn( SchemaTableColumn.BaseTableName,             typeof(String)  ) );
            t.Columns.Add( new DataColumn( SchemaTableColumn.BaseSchemaName,            typeof(String)  ) );
            t.Columns.Add( new DataColumn( SchemaTableColumn.BaseColumnName,            typeof(String)  ) );
            t.Columns.Add( new DataColumn( SchemaTableOptionalColumn.BaseCatalogName,   typeof(String)  ) );

            SchemaTableBuilder sb = new SchemaTableBuilder( t );
            
            return sb;
        }
    
        /// <summary>
        /// These are cached column references, so that row writes address each cell by its
        /// DataColumn object instead of looking it up by name every time.
        /// </summary>
        private readonly DataTable   schemaTable;
        private readonly DataColumn  colColumnName;
        private readonly DataColumn  colColumnOrdinal;
        private readonly DataColumn  colColumnSize;
        private readonly DataColumn  colNumericPrecision;
        private readonly DataColumn  colNumericScale;
        private readonly DataColumn  colDataType;
        private readonly DataColumn  colAllowDBNull;
        private readonly DataColumn  colIsUnique;
        private readonly DataColumn  colIsKeyColumn;

        /// <summary>
        /// The DataColumnCollection string indexer returns null for an unknown name, so each ??
        /// throws if the given table lacks one of the columns the builder writes.
        /// </summary>
        private SchemaTableBuilder( DataTable schemaTable )
        {
            this.schemaTable = schemaTable ?? throw new ArgumentNullException( nameof( schemaTable ) );

            this.colColumnName      = schemaTable.Columns[ SchemaTableColumn.ColumnName      ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.ColumnName     + "\"." );
            this.colColumnOrdinal   = schemaTable.Columns[ SchemaTableColumn.ColumnOrdinal   ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.ColumnOrdinal  + "\"." );
            this.colColumnSize      = schemaTable.Columns[ SchemaTableColumn.ColumnSize      ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.ColumnSize     + "\"." );
            this.colNumericPrecision= schemaTable.Columns[ SchemaTableColumn.NumericPrecision] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.NumericPrecision+ "\"." );
            this.colNumericScale    = schemaTable.Columns[ SchemaTableColumn.NumericScale    ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.NumericScale   + "\"." );
            this.colDataType        = schemaTable.Columns[ SchemaTableColumn.DataType        ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.DataType       + "\"." );
            this.colAllowDBNull     = schemaTable.Columns[ SchemaTableColumn.AllowDBNull     ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.AllowDBNull    + "\"." );
            this.colIsUnique        = schemaTable.Columns[ SchemaTableColumn.IsUnique        ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.IsUnique       + "\"." );
            this.colIsKeyColumn     = schemaTable.Columns[ SchemaTableColumn.IsKey           ] ?? throw new InvalidOperationException( "Couldn't find expected Schema Table column: \"" + SchemaTableColumn.IsKey          + "\"." );
        }

        /// <summary>
        /// A one-way flag: only Build sets it, and once set, both adding and building throw.
        /// </summary>
        public Boolean IsBuilt { get; private set; } = false;

        /// <summary>
        /// Returns this same builder so that calls can be chained. The defaults describe a
        /// nullable-agnostic, non-key, non-unique column with an unspecified size and no precision
        /// or scale.
        /// </summary>
        [return: ReturnsThis]
        public SchemaTableBuilder AddSchemaTableDataRow( String  columnName, Int32 ordinal, Type type, Boolean allowDBNull, Boolean isKey = false, Int32 columnSize = -1, Int16? numPrecision = null, Int16? numScale = null, Boolean isUnique = false )
        {
            // A whitespace-only name is rejected here too, even though it is not null.
            if( String.IsNullOrWhiteSpace( columnName ) ) throw new ArgumentNullException( nameof( columnName ) );
            if( type == null                          ) throw new ArgumentNullException( nameof( type       ) );
            // After Build the table belongs to the caller, so the builder refuses to change it any
            // further.
            if( this.IsBuilt                          ) throw new InvalidOperationException( "Cannot add a new Schema Table Data Row after creating a Schema Table." );

            // NewRow fills the cells with the column defaults, but the row stays detached until
            // Rows.Add.
            DataRow dr = schemaTable.NewRow();

            dr[ this.colColumnName      ] = columnName;
            dr[ this.colColumnOrdinal   ] = ordinal;
            dr[ this.colDataType        ] = type;
            dr[ this.colAllowDBNull     ] = allowDBNull;
            dr[ this.colIsUnique        ] = isUnique;
            dr[ this.colIsKeyColumn     ] = isKey;

            // String columns always store the given size, even -1. Other types store it only when
            // it is not -1, and otherwise keep the column default. For example, Int32 with -1
            // keeps the default -1, and Int32 with 4 stores 4.
            if( type == typeof(String) )
            {
                dr[ this.colColumnSize  ] = columnSize; // NOTE: We always use the given col size on strings.
            }
            else if( columnSize != -1 )
            {
                dr[ this.colColumnSize  ] = columnSize;
            }

            // When precision or scale is not passed, that cell is left at DBNull.
            if( numPrecision  != null ) dr[ this.colNumericPrecision ] = numPrecision.Value;
            if( numScale      != null ) dr[ this.colNumericScale     ] = numScale    .Value;

            // The table declares no constraints, so rows with duplicate names or ordinals are
            // accepted.
            schemaTable.Rows.Add( dr );

            return this;
        }

        /// <summary>
        /// Returns a finished table directly; the caller never sees the builder.
        /// </summary>
        public static DataTable CreateSchemaTable( IObjectDataReaderMap map )
        {
            if( map == null ) throw new ArgumentNullException( nameof( map ) );

            SchemaTableBuilder stb = SchemaTableBuilder.Create();

            // Keys are counted up front because uniqueness depends on the whole set. With one key
            // column, that column is flagged unique. With a composite key of two columns, neither
            // is flagged.
            Int32 keyColumnCount = map.Columns.Count( c => c.IsKeyColumn );

            foreach( ObjectColumn col in map.Columns )
            {
                Boolean isUnique = keyColumnCount == 1 && col.IsKeyColumn; // Only flag a column as being "unique" if it's the only key column.

                // Sizes are always passed as -1 with no precision or scale, so String columns end
                // up with ColumnSize -1.
                stb.AddSchemaTableDataRow(
                    columnName  : col.ColumnName,
                    ordinal     : col.Ordinal,
                    type        : col.ValueType,
                    allowDBNull : col.IsNullable,
                    isKey       : col.IsKeyColumn,
                    columnSize  : -1,
                    numPrecision: null,
                    numScale    : null,
                    isUnique    : isUnique
                );
            }

            // The builder is fresh, so this Build call cannot hit the already-built guard.
            return stb.Build();
        }

        /// <summary>
        /// Returns the builder's own table instance, and a second call throws.
        /// </summary>
        public DataTable Build()
        {
            if( this.IsBuilt ) throw new InvalidOperationException( "Cannot create a second Schema Table Data Row after creating an initial Schema Table." );

            this.IsBuilt = true;

            return this.schemaTable;
        }
    }
}
