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
                    return _mapInsAllow.GetValue(record, CreateMap_Ins_AllowDuplicateKeys);
                return _mapInsDisallow.GetValue(record, CreateMap_Ins_DisallowDuplicateKeys);
            }

            if (allowDuplicateColumnNames)
                return _mapOrdAllow.GetValue(record, CreateMap_Ord_AllowDuplicateKeys);
            return _mapOrdDisallow.GetValue(record, CreateMap_Ord_DisallowDuplicateKeys);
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
