using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Data;
using System.Linq;

namespace Meldanor.Utility.Data
{
    public static class DataRecordWeakColumnMap
    {
        private static readonly ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>> _mapInsAllow = new ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>>();
        private static readonly ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>> _mapInsDisallow = new ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>>();
        private static readonly ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>> _mapOrdAllow = new ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>>();
        private static readonly ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>> _mapOrdDisallow = new ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>>();

        public static IReadOnlyDictionary<string, int> GetColumnNameOrdinalMap([ValidatedNotNull] IDataRecord record, bool ignoreCase = true, bool allowDuplicateColumnNames = false)
        {
            if (record is null)
                throw new ArgumentNullException(nameof(record));

            if (ignoreCase)
            {
                if (allowDuplicateColumnNames)
                    return GetCurrentMap(_mapInsAllow, record, CreateMap_Ins_AllowDuplicateKeys, allowDuplicateColumnNames);
                return GetCurrentMap(_mapInsDisallow, record, CreateMap_Ins_DisallowDuplicateKeys, allowDuplicateColumnNames);
            }

            if (allowDuplicateColumnNames)
                return GetCurrentMap(_mapOrdAllow, record, CreateMap_Ord_AllowDuplicateKeys, allowDuplicateColumnNames);
            return GetCurrentMap(_mapOrdDisallow, record, CreateMap_Ord_DisallowDuplicateKeys, allowDuplicateColumnNames);
        }

        /// <summary>A reader stays the same record when it moves to its next result set, so a cached map is rebuilt when it no longer fits the record's columns.</summary>
        private static IReadOnlyDictionary<string, int> GetCurrentMap(ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>> maps, IDataRecord record, ConditionalWeakTable<IDataRecord, IReadOnlyDictionary<string, int>>.CreateValueCallback createMap, bool allowDuplicateColumnNames)
        {
            var map = maps.GetValue(record, createMap);
            if (!IsMapOf(map, record, allowDuplicateColumnNames))
            {
                map = createMap(record);
                maps.AddOrUpdate(record, map);
            }
            return map;
        }

        /// <summary>True when every column's name maps to the first column with that name, and the map holds no other names.</summary>
        private static bool IsMapOf(IReadOnlyDictionary<string, int> map, IDataRecord record, bool allowDuplicateColumnNames)
        {
            var firstColumns = 0;
            for (var i = 0; i < record.FieldCount; ++i)
            {
                if (!map.TryGetValue(record.GetName(i), out var ordinal) || ordinal > i)
                    return false;
                if (ordinal == i)
                    ++firstColumns;
                else if (!allowDuplicateColumnNames || map[record.GetName(ordinal)] != ordinal)
                    return false;
            }
            return firstColumns == map.Count;
        }


        private static IReadOnlyDictionary<string, int> CreateMap_Ins_AllowDuplicateKeys(IDataRecord record) => CreateMap(record, ignoreCase: true, allowDuplicateColumnNames: true);
        private static IReadOnlyDictionary<string, int> CreateMap_Ins_DisallowDuplicateKeys(IDataRecord record) => CreateMap(record, ignoreCase: true, allowDuplicateColumnNames: false);
        private static IReadOnlyDictionary<string, int> CreateMap_Ord_AllowDuplicateKeys(IDataRecord record) => CreateMap(record, ignoreCase: false, allowDuplicateColumnNames: true);
        private static IReadOnlyDictionary<string, int> CreateMap_Ord_DisallowDuplicateKeys(IDataRecord record) => CreateMap(record, ignoreCase: false, allowDuplicateColumnNames: false);


        /// <summary>
        /// This method is left public as a convenience to external code that wants to integrate with this class.
        /// Use <see cref="GetColumnNameOrdinalMap(IDataRecord, bool, bool)"/> if you just need to lookup the index of a column and are done with it.
        /// </summary>
        /// <param name="allowDuplicateColumnNames">If <see langword="true"/>, only the first column with a duplicated name ends up in the map (i.e. the lowest ordinal wins). If <see langword="false"/> and duplicate column names are encountered, then the method throws a <see cref="DataException"/> whose Data holds the duplicates under "duplicateColumnNames".</param>
        public static Dictionary<string, int> CreateMap([ValidatedNotNull] IDataRecord record, bool ignoreCase, bool allowDuplicateColumnNames)
        {
            // IDataRecord.FieldCount is supposed to be 0 if the reader is closed.
            var fieldCount = record.FieldCount;

            var comparer = ignoreCase
                ? StringComparer.OrdinalIgnoreCase
                : StringComparer.Ordinal;

            // If a record.GetName(n) call is unsuccessul, then Microsoft documents that the returned name
            //  will literally be an empty string: "System.Data.IDataRecord.GetName(System.Int32): The name of the field or
            //      an empty string ("") if the field name is not valid."
            // Given that, it is not possible to encounter a null-key exception here.
            // Also, if the record's field-count does not match what the record returns from it's GetName(n) methods,
            //  then Microsoft documents that an exception will be thrown by that method: "System.Data.IDataRecord.GetName(System.Int32): The ordinal must be between 0 and System.Data.IDataRecord.FieldCount."
            var map = new Dictionary<string, int>(fieldCount, comparer);
            if (allowDuplicateColumnNames)
            {
                for (var i = fieldCount - 1; i >= 0; --i)
                {
                    var columnName = record.GetName(i);
                    map[columnName] = i;
                }
            }
            else // => disallow duplicate column names:
            {
                List<(string colName, int ordinal)> dupes = null;
                for (var i = 0; i < fieldCount; ++i)
                {
                    var columnName = record.GetName(i);
                    try
                    {
                        map.Add(columnName, i);
                    }
                    catch (ArgumentException)
                    {
                        if (dupes is null)
                            dupes = new List<(string, int)>();
                        dupes.Add((columnName, i));
                    }
                }
                if (dupes != null)
                {
                    const string error = "Encountered duplicate column name(s):\r\n";

                    var msg = dupes.StringJoinFmt("\r\n", "Name: \"{0}\", Ordinal: {1:d}", t => (t.colName, t.ordinal), error);

                    DataException ex = new DataException(msg){ Data = { { "duplicateColumnNames", dupes } } };

                    throw ex;
                }
            }
            return map;
        }
    }
}
