using System;
using System.Data;
using System.Data.SqlClient;
namespace Meldanor.Utility
{
    /// <summary>
    /// Useful extenion methods for <c>IDataRecord</c>.
    /// </summary>
    public static class IDataRecordExtensions
    {
        /// <summary>
        /// Gets a nullable bool from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable bool.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static bool? GetNullableBoolean<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetBoolean (columnIndex);
        }

        /// <summary>
        /// Gets a nullable bool from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable bool.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static bool GetNullableBoolean<TDataRecord> (
            this TDataRecord reader, int columnIndex, bool defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetBoolean (columnIndex);
        }

        /// <summary>
        /// Gets a nullable byte from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable byte.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static byte? GetNullableByte<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetByte (columnIndex);
        }

        /// <summary>
        /// Gets a nullable byte from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable byte.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static byte GetNullableByte<TDataRecord> (
            this TDataRecord reader, int columnIndex, byte defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetByte (columnIndex);
        }

        /// <summary>
        /// Gets a nullable char from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable char.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static char? GetNullableChar<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetChar (columnIndex);
        }

        /// <summary>
        /// Gets a nullable char from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable char.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static char GetNullableChar<TDataRecord> (
            this TDataRecord reader, int columnIndex, char defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetChar (columnIndex);
        }

        /// <summary>
        /// Gets a nullable DateTime from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable DateTime.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static DateTime? GetNullableDateTime<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetDateTime (columnIndex);
        }

        /// <summary>
        /// Gets a nullable DateTime from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable DateTime.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static DateTime GetNullableDateTime<TDataRecord> (
            this TDataRecord reader, int columnIndex, DateTime defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetDateTime (columnIndex);
        }

        /// <summary>
        /// Gets a nullable decimal from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable decimal.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static decimal? GetNullableDecimal<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetDecimal (columnIndex);
        }

        /// <summary>
        /// Gets a nullable decimal from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable decimal.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static decimal GetNullableDecimal<TDataRecord> (
            this TDataRecord reader, int columnIndex, decimal defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetDecimal (columnIndex);
        }

        /// <summary>
        /// Gets a nullable double from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable double.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static double? GetNullableDouble<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetDouble (columnIndex);
        }

        /// <summary>
        /// Gets a nullable double from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable double.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static double GetNullableDouble<TDataRecord> (
            this TDataRecord reader, int columnIndex, double defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetDouble (columnIndex);
        }

        /// <summary>
        /// Gets a nullable float from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable float.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static float? GetNullableSingle<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetFloat (columnIndex);
        }

        /// <summary>
        /// Gets a nullable float from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable float.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static float GetNullableSingle<TDataRecord> (
            this TDataRecord reader, int columnIndex, float defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetFloat (columnIndex);
        }

        /// <summary>
        /// Gets a nullable Guid from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable Guid.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static Guid? GetNullableGuid<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetGuid (columnIndex);
        }

        /// <summary>
        /// Gets a nullable Guid from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable Guid.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static Guid GetNullableGuid<TDataRecord> (
            this TDataRecord reader, int columnIndex, Guid defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetGuid (columnIndex);
        }

        /// <summary>
        /// Gets a nullable short from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable short.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static short? GetNullableInt16<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetInt16 (columnIndex);
        }

        /// <summary>
        /// Gets a nullable short from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable short.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static short GetNullableInt16<TDataRecord> (
            this TDataRecord reader, int columnIndex, short defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetInt16 (columnIndex);
        }

        /// <summary>
        /// Gets a nullable int from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable int.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static int? GetNullableInt32<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetInt32 (columnIndex);
        }

        /// <summary>
        /// Gets a nullable int from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable int.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static int GetNullableInt32<TDataRecord> (
            this TDataRecord reader, int columnIndex, int defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetInt32 (columnIndex);
        }

        /// <summary>
        /// Gets a nullable long from a field, return null for DBNull.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable long.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static long? GetNullableInt64<TDataRecord> (
            this TDataRecord reader, int columnIndex) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetInt64 (columnIndex);
        }

        /// <summary>
        /// Gets a nullable long from a field, using a default value for null.
        /// </summary>
        /// <typeparam name="TDataRecord">The type of the data record.</typeparam>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable long.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static long GetNullableInt64<TDataRecord> (
            this TDataRecord reader, int columnIndex, long defaultValue) where TDataRecord : IDataRecord
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetInt64 (columnIndex);
        }

        /// <summary>
        /// Gets a nullable string from a field, return null for DBNull.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable string.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static string GetNullableString (
            this IDataRecord reader, int columnIndex)
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetString (columnIndex);
        }

        /// <summary>
        /// Gets a nullable string from a field, using a default value for null.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable string.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static string GetNullableString (
            this IDataRecord reader, int columnIndex, string defaultValue)
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetString (columnIndex);
        }

        /// <summary>
        /// Gets a nullable <c>DateTimeOffset</c> from a field, return <c>null</c> for <c>DBNull</c>.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <returns>A nullable <c>DateTimeOffset</c>.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static DateTimeOffset? GetNullableDateTimeOffset (
            this SqlDataReader reader, int columnIndex)
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return null;
            }

            return reader.GetDateTimeOffset (columnIndex);
        }

        /// <summary>
        /// Gets a nullable <c>DateTimeOffset</c> from a field, using a default value for null.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A nullable DateTimeOffset.</returns>
        /// <exception cref="ArgumentNullException">
        /// The reader must not be null.
        /// </exception>
        public static DateTimeOffset GetNullableDateTimeOffset (
            this SqlDataReader reader, int columnIndex, DateTimeOffset defaultValue)
        {
            if (reader == null)
            {
                throw new ArgumentNullException (nameof (reader));
            }

            if (reader.IsDBNull (columnIndex))
            {
                return defaultValue;
            }

            return reader.GetDateTimeOffset (columnIndex);
        }
    }
}
