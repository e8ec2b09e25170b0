/*
 * Wraps one row of a column schema table and exposes each standard and optional schema field as a
 * typed property. Every property re-reads the wrapped row on each access, so the values always
 * match the row's current contents. Missing values are replaced by per-property fallbacks, except
 * DataType, which goes through RequireValue. The two private display properties exist only for the
 * debugger display string: they reduce a column to its type, its size, precision and scale, and
 * its nullability.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;

using Meldanor.Utility;

namespace Meldanor.Utility.Data
{
    /// <summary>
    /// The debugger evaluates the braced expressions in DBG_FMT against this instance, including
    /// the private display properties below.
    /// </summary>
    [DebuggerDisplay( DBG_FMT )]
    public class SchemaColumn
    {
        /// <summary>
        /// The ",nq" suffix drops the quotes the debugger would otherwise add around strings, for
        /// example: SchemaColumn[2]: "Price" Decimal (Precision: 18, Scale: 2) NOT NULL.
        /// </summary>
        private const string DBG_FMT = "SchemaColumn[{ColumnOrdinal}]: \"{ColumnName,nq}\" {DataTypeDisplay,nq} {AllowDBNullDisplay,nq}";
        /// <summary>
        /// Holds the caller's row reference; the class never writes to it, and every property reads
        /// through it.
        /// </summary>
        private readonly DataRow row;

        public SchemaColumn( DataRow row )
        {
            this.row = row ?? throw new ArgumentNullException( nameof( row ) );
        }

		// https://learn.microsoft.com/en-us/dotnet/framework/data/adonet/retrieving-schema-information

		public string ColumnName => row.GetValueOrDefault<string>( SchemaTableColumn.ColumnName, string.Empty );
		/// <summary>
		/// The -1 fallback lets callers tell a missing ordinal apart from the real ordinal 0.
		/// </summary>
		public int ColumnOrdinal => row.GetValueOrDefault<int>( SchemaTableColumn.ColumnOrdinal, -1 );
		public int? ColumnSize => row.GetValueOrDefault<int?>( SchemaTableColumn.ColumnSize, null );
		public short? NumericPrecision => row.GetValueOrDefault<short?>( SchemaTableColumn.NumericPrecision, null );
		public short? NumericScale => row.GetValueOrDefault<short?>( SchemaTableColumn.NumericScale, null );
		/// <summary>
		/// DataType has no fallback because it goes through RequireValue instead of
		/// GetValueOrDefault. DataTypeDisplay, and with it the debugger display, depends on this
		/// value.
		/// </summary>
		public Type DataType => row.RequireValue<Type>( SchemaTableColumn.DataType );
		public int ProviderType => row.GetValueOrDefault<int>( SchemaTableColumn.ProviderType, 0 );
		public bool? IsLong => row.GetValueOrDefault<bool?>( SchemaTableColumn.IsLong, null );
		/// <summary>
		/// With no value present this falls back to false, so the debugger display shows such a
		/// column as NOT NULL.
		/// </summary>
		public bool AllowDBNull => row.GetValueOrDefault<bool>( SchemaTableColumn.AllowDBNull, false );
		public bool? IsUnique => row.GetValueOrDefault<bool?>( SchemaTableColumn.IsUnique, null );
		public bool? IsKey => row.GetValueOrDefault<bool?>( SchemaTableColumn.IsKey, null );
		public bool? IsExpression => row.GetValueOrDefault<bool?>( SchemaTableColumn.IsExpression, null );
		public bool? IsAliased => row.GetValueOrDefault<bool?>( SchemaTableColumn.IsAliased, null );
		public string BaseTableName => row.GetValueOrDefault<string>( SchemaTableColumn.BaseTableName, null );
		public string BaseSchemaName => row.GetValueOrDefault<string>( SchemaTableColumn.BaseSchemaName, null );
		public string BaseColumnName => row.GetValueOrDefault<string>( SchemaTableColumn.BaseColumnName, null );

		// https://learn.microsoft.com/en-us/dotnet/api/system.data.schematableoptionalcolumn

		public int NonVersionedProviderType => row.GetValueOrDefault<int>( SchemaTableColumn.NonVersionedProviderType, 0 );
		public object AutoIncrementSeed => row.GetValueOrDefault<object>( SchemaTableOptionalColumn.AutoIncrementSeed, null );
		public object AutoIncrementStep => row.GetValueOrDefault<object>( SchemaTableOptionalColumn.AutoIncrementStep, null );
		public string BaseCatalogName => row.GetValueOrDefault<string>( SchemaTableOptionalColumn.BaseCatalogName, null );
		public string BaseColumnNamespace => row.GetValueOrDefault<string>( SchemaTableOptionalColumn.BaseColumnNamespace, null );
		public string BaseServerName => row.GetValueOrDefault<string>( SchemaTableOptionalColumn.BaseServerName, null );
		public string BaseTableNamespace => row.GetValueOrDefault<string>( SchemaTableOptionalColumn.BaseTableNamespace, null );
		public object ColumnMapping => row.GetValueOrDefault<object>( SchemaTableOptionalColumn.ColumnMapping, null );
		public object DefaultValue => row.GetValueOrDefault<object>( SchemaTableOptionalColumn.DefaultValue, null );
		public object Expression => row.GetValueOrDefault<object>( SchemaTableOptionalColumn.Expression, null );
		public bool? IsAutoIncrement => row.GetValueOrDefault<bool?>( SchemaTableOptionalColumn.IsAutoIncrement, null );
		public bool? IsHidden => row.GetValueOrDefault<bool?>( SchemaTableOptionalColumn.IsHidden, null );
		public bool? IsReadOnly => row.GetValueOrDefault<bool?>( SchemaTableOptionalColumn.IsReadOnly, null );
		public bool? IsRowVersion => row.GetValueOrDefault<bool?>( SchemaTableOptionalColumn.IsRowVersion, null );
		public Type ProviderSpecificDataType => row.GetValueOrDefault<Type>( SchemaTableOptionalColumn.ProviderSpecificDataType, null );

		/// <summary>
		/// Builds the type name, followed by a parenthesised list of whichever of size, precision
		/// and scale are present. For example, Decimal with precision 18 and scale 2 and no size
		/// gives "Decimal (Precision: 18, Scale: 2)". A String with size 50 gives "String (Size:
		/// 50)".
		/// </summary>
		private String DataTypeDisplay
		{
			get
			{
				String typeName = this.DataType.Name;

				if( this.ColumnSize != null || this.NumericPrecision != null || this.NumericScale != null )
				{
					StringBuilder sb = new StringBuilder( typeName );

					sb.Append( " (" );

					Boolean anyPrinted = false;
					if( this.ColumnSize != null )
					{
						sb.Append( "Size: " ).Append( this.ColumnSize.Fmt( "N0" ) );
						anyPrinted = true;
					}
					// Precision and scale values of 255 are left out of the list, just as null
					// values are.
					if( this.NumericPrecision != null && this.NumericPrecision.Value != 255 )
					{
						// anyPrinted decides whether a separator is needed before the next item.
						// The scale branch does not set it because nothing is appended after
						// scale.
						if( anyPrinted ) sb.Append( ", " );
						sb.Append( "Precision: " ).Append( this.NumericPrecision.Fmt( "N0" ) );
						anyPrinted = true;
					}
					if( this.NumericScale != null && this.NumericScale.Value != 255 )
					{
						if( anyPrinted ) sb.Append( ", " );
						sb.Append( "Scale: " ).Append( this.NumericScale.Fmt( "N0" ) );
					}

					sb.Append( ')' );

					return sb.ToString();
				}
				else
				{
					return typeName;
				}
			}
		}

		/// <summary>
		/// Maps the AllowDBNull property to the SQL-style words shown in the debugger display.
		/// </summary>
		private String AllowDBNullDisplay
		{
			get
			{
				if( this.AllowDBNull == false ) return "NOT NULL";
				
				return "NULL";
			}
		}
	}
}
