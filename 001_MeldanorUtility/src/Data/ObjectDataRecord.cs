/*
 * Presents one object of type T as an IDataRecord. The map supplies columns by ordinal or name,
 * each column reads its value from CurrentItem, and null values are reported as DBNull.Value.
 * Subclasses decide which item is current, and SingleObjectDataRecord fixes it at construction.
 * Typed getters go through the map's GetFieldValue, while GetBytes and GetChars copy slices of
 * byte[], char[] or string column values into caller buffers.
 */
using System;
using System.Data;

namespace Meldanor.Utility.Data;

public abstract class ObjectDataRecord<T> : IDataRecord
{
    protected ObjectDataRecord(ObjectDataReaderMap<T> map)
    {
        Map = map ?? throw new ArgumentNullException(nameof(map));
    }

    public ObjectDataReaderMap<T> Map { get; }

    /// <summary>
    /// Read on every field access, so a subclass that moves to another item changes what all
    /// getters return.
    /// </summary>
    public abstract T CurrentItem { get; }

    /// <summary>
    /// A null column value becomes DBNull.Value, the form data readers use for NULL.
    /// </summary>
    public virtual object this[int i] => Map.GetColumn(i).GetValueAsObject(CurrentItem) ?? DBNull.Value;

    public virtual object this[string name] => Map.GetColumn(name).GetValueAsObject(CurrentItem) ?? DBNull.Value;

    public int FieldCount => Map.Columns.Count;

    public virtual TValue GetFieldValue<TValue>(int ordinal) => Map.GetFieldValue<TValue>(CurrentItem, ordinal);

    #region Simple getters

    public virtual bool GetBoolean(int i) => GetFieldValue<bool>(i);

    public virtual byte GetByte(int i) => GetFieldValue<byte>(i);

    public virtual char GetChar(int i) => GetFieldValue<char>(i);

    public virtual DateTime GetDateTime(int i) => GetFieldValue<DateTime>(i);

    public virtual decimal GetDecimal(int i) => GetFieldValue<decimal>(i);

    public virtual double GetDouble(int i) => GetFieldValue<double>(i);

    public virtual float GetFloat(int i) => GetFieldValue<float>(i);

    public virtual Guid GetGuid(int i) => GetFieldValue<Guid>(i);

    public virtual short GetInt16(int i) => GetFieldValue<short>(i);

    public virtual int GetInt32(int i) => GetFieldValue<int>(i);

    public virtual long GetInt64(int i) => GetFieldValue<long>(i);

    public virtual string GetString(int i) => GetFieldValue<string>(i);

    #endregion

    #region Array getters

    public virtual long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
    {
        // dataOffset is later cast to int, so it must lie between 0 and int.MaxValue - 1.
        if (dataOffset < 0) throw new ArgumentOutOfRangeException(nameof(dataOffset), "Value cannot be less than zero.");
        if (dataOffset >= int.MaxValue) throw new ArgumentOutOfRangeException(nameof(dataOffset), "Value cannot exceed 2GiB.");

        if (length < 0) throw new ArgumentOutOfRangeException(nameof(length), "Value cannot be less than zero.");

        var col = Map.GetColumn(ordinal);
        // Only columns declared with value type byte[] qualify; columns of any other type get
        // NotSupportedException.
        if (col is ObjectColumn<T, byte[]> tCol)
        {
            // With a null buffer the call reports the whole array length and ignores dataOffset,
            // so callers can size a buffer first.
            if (buffer is null) return tCol.GetValue(CurrentItem).Length;
            return GetArrayCopy(tCol, dataOffset, buffer, bufferOffset, length);
        }
        throw new NotSupportedException("Cannot currently retrieve Byte[] from a " + col.ValueType.FullName + "-typed column.");
    }

    public virtual long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
    {
        if (dataOffset < 0) throw new ArgumentOutOfRangeException(nameof(dataOffset), "Value cannot be less than zero.");
        if (dataOffset >= int.MaxValue) throw new ArgumentOutOfRangeException(nameof(dataOffset), "Value cannot exceed 2GiB.");

        if (length < 0) throw new ArgumentOutOfRangeException(nameof(length), "Value cannot be less than zero.");

        var col = Map.GetColumn(ordinal);

        if (col is ObjectColumn<T, char[]> charCol)
        {
            if (buffer is null) return charCol.GetValue(CurrentItem).Length;
            return GetArrayCopy(charCol, dataOffset, buffer, bufferOffset, length);
        }

        // String columns are served as well, copying characters straight out of the string.
        if (col is ObjectColumn<T, string> stringCol)
        {
            var s = stringCol.GetValue(CurrentItem);
            if (buffer is null) return s.Length;
            // Both limits clamp length. For "hello" with dataOffset 1, length 10, a 3-element
            // buffer and bufferOffset 1, the text allows 4 characters and the buffer 2, so "el"
            // lands in buffer[1..2] and 2 is returned. An offset past the end gives 0.
            int lenoffset = Math.Max(0, s.Length - (int)dataOffset);
            length = Math.Min(length, lenoffset);
            int bufOffset = Math.Max(0, buffer.Length - bufferOffset);
            length = Math.Min(length, bufOffset);
            if (length == 0) return 0;
            s.CopyTo((int)dataOffset, buffer, bufferOffset, length);
            return length;
        }
        throw new NotSupportedException("Cannot currently retrieve Char[] from a " + col.ValueType.FullName + "-typed column.");
    }

    private long GetArrayCopy<TArray>(ObjectColumn<T, TArray[]> col, long dataOffset, TArray[] buffer, int bufferOffset, int length)
    {
        var array = col.GetValue(CurrentItem);

        // Same clamping as the string path: the copy never runs past the end of the array or the
        // buffer, and 0 is returned when nothing fits.
        int lenOffset = Math.Max(0, array.Length - (int)dataOffset);
        length = Math.Min(length, lenOffset);
        int bufOffset = Math.Max(0, buffer.Length - bufferOffset);
        length = Math.Min(length, bufOffset);
        if (length == 0) return 0;

        Array.Copy(array, dataOffset, buffer, bufferOffset, length);

        return length;
    }

    #endregion

    public virtual IDataReader GetData(int i) => throw new NotSupportedException();

    /// <summary>
    /// Returns the CLR type's short name, such as Int32, not a database type name.
    /// </summary>
    public virtual string GetDataTypeName(int i) => Map.GetColumn(i).ValueType.Name;

    public virtual Type GetFieldType(int i) => Map.GetColumn(i).ValueType;

    public virtual string GetName(int i) => Map.GetColumn(i).ColumnName;

    public virtual int GetOrdinal(string name)
    {
        if (Map.TryGetOrdinal(name, out int result)) return result;
        // An unknown name throws rather than returning -1.
        throw new ArgumentOutOfRangeException(nameof(name), name, "There is no column named \"" + name + "\".");
    }

    public virtual object GetValue(int i) => Map.GetColumn(i).GetValueAsObject(CurrentItem) ?? DBNull.Value;

    public virtual int GetValues(object[] values)
    {
        if (values is null) throw new ArgumentNullException(nameof(values));
        // Copies only as many values as both the array and the column list allow. A 3-slot array
        // over 5 columns fills slots 0 to 2 and returns 3.
        int result = Math.Min(values.Length, Map.Columns.Count);
        for (int i = 0; i < result; i++)
            values[i] = GetValue(i);
        return result;
    }

    /// <summary>
    /// Uses the column's own null test instead of fetching the value.
    /// </summary>
    public virtual bool IsDBNull(int i) => Map.GetColumn(i).ValueIsNull(CurrentItem);
}

/// <summary>
/// CurrentItem is set once from the constructor argument and never changes.
/// </summary>
public class SingleObjectDataRecord<T>(ObjectDataReaderMap<T> map, T item) : ObjectDataRecord<T>(map)
{
    public override T CurrentItem { get; } = item;
}
