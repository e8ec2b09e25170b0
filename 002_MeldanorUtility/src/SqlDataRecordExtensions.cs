using System;
using Microsoft.SqlServer.Server;
namespace Meldanor.Utility
{
    /// <summary>
    /// Extension methods for <c>SqlDataRecord</c> class.
    /// </summary>
    public static class SqlDataRecordExtensions
    {
        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableBoolean (this SqlDataRecord record, int ordinal, bool? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetBoolean (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableByte (this SqlDataRecord record, int ordinal, byte? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetByte (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableInt16 (this SqlDataRecord record, int ordinal, short? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetInt16 (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableInt32 (this SqlDataRecord record, int ordinal, int? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetInt32 (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableInt64 (this SqlDataRecord record, int ordinal, long? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetInt64 (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableString (this SqlDataRecord record, int ordinal, string value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (value == null)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetString (ordinal, value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableDecimal (this SqlDataRecord record, int ordinal, decimal? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetDecimal (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableSingle (this SqlDataRecord record, int ordinal, float? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetFloat (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableDouble (this SqlDataRecord record, int ordinal, double? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetDouble (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableDateTime (this SqlDataRecord record, int ordinal, DateTime? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetDateTime (ordinal, value.Value);
        }

        /// <summary>
        /// Sets the value of the field according to the ordinal position.
        /// </summary>
        /// <param name="record">This is the record.</param>
        /// <param name="ordinal">The ordinal.</param>
        /// <param name="value">The value to insert into the record.</param>
        /// <exception cref="ArgumentNullException">
        /// The record must not be <see langword="null" />.
        /// </exception>
        public static void SetNullableDateTimeOffset (this SqlDataRecord record, int ordinal, DateTimeOffset? value)
        {
            if (record == null)
            {
                throw new ArgumentNullException (nameof (record));
            }

            if (!value.HasValue)
            {
                record.SetDBNull (ordinal);
                return;
            }

            record.SetDateTimeOffset (ordinal, value.Value);
        }
    }
}
