/*
 * Turns a failed column read on an IDataRecord into a DataException that names the column, its
 * provider data type and its CLR field type, along with the calling member. Each lookup on the
 * record is wrapped so that a failure while describing the column becomes text in the message and
 * does not replace the original error. Invalid cast failures get an extra leading sentence
 * contrasting the expected type with the actual one. The raw values are also copied into the
 * exception's Data dictionary.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;

using Meldanor.Utility;

namespace Meldanor.Utility.Internal
{
    public static class DataExceptions
    {
        /// <summary>
        /// If the caller omits methodName, CallerMemberName supplies the name of the calling member.
        /// columnName may be null, in which case the name is looked up on the record.
        /// </summary>
        public static DataException CreateDataException( IDataRecord record, String? columnName, Int32 ordinal, Exception cause, String expectedTypeName, [CallerMemberName] String methodName = null )
        {
            if( record          == null ) throw new ArgumentNullException( nameof( record       ) );
            if( cause           == null ) throw new ArgumentNullException( nameof( cause        ) );
            if( expectedTypeName== null ) throw new ArgumentNullException( nameof( expectedTypeName) );

            // An out-of-range index is recorded as text instead of letting a second exception
            // escape.
            if( columnName == null )
            {
                try
                {
                    columnName = record.GetName( ordinal );
                }
                catch( IndexOutOfRangeException iorex )
                {
                    columnName = "(Invalid column index: " + iorex.Message + ")";
                }
            }

            String dataTypeName;
            // Any exception from GetDataTypeName is caught here and recorded as text.
            try
            {
                dataTypeName = record.GetDataTypeName( ordinal );
            }
            catch( Exception ex2 )
            {
                dataTypeName = "Error: " + ex2.Message;
            }

            Type? fieldType = null;
            String? fieldTypeName = null;
            // If GetFieldType fails, fieldType stays null and the error text takes the place of
            // the type name.
            try
            {
                fieldType = record.GetFieldType( ordinal );
            }
            catch( Exception ex2 )
            {
                fieldTypeName = "Error: " + ex2.Message;
            }

            if( fieldType != null )
            {
                // Types in the System namespace keep their short names, for example "Int32".
                // Others use their full name, for example "System.Data.SqlTypes.SqlInt32", whose
                // namespace is not exactly "System".
                if( fieldType.Namespace == nameof(System) )
                {
                    fieldTypeName = fieldType.Name;
                }
                else
                {
                    fieldTypeName = fieldType.FullName;
                }
            }

            String message = String.Empty;
            // A trailer appended after the inner message, carrying every gathered detail; a null
            // methodName shows as "None".
            String baseExMessage = " (columnName: \"{0}\", columnIndex: {1}, dataTypeName: {2}, fieldType: {3}, methodName: {4})".FmtInv( columnName, ordinal, dataTypeName, fieldTypeName, methodName ?? "None" );
            
            // Only cast failures get the explanatory prefix. For any other exception the message
            // starts with the inner exception's own message.
            if( cause is InvalidCastException )
            {
                message = "DataReader consumer expected column \"{0}\" (ordinal {1}) to have type \"{2}\" but column actually has type \"{3}\" ({4}): ".FmtInv( columnName, ordinal, expectedTypeName, fieldTypeName, dataTypeName );
            }

            // The original exception becomes InnerException. In Data, the "fieldType" entry holds
            // the Type object, or null if the lookup failed.
            return new DataException( message + cause.Message + baseExMessage, cause )
            {
                Data = {
                    { "columnName", columnName },
                    { "expectedTypeName", expectedTypeName },
                    { "columnIndex", ordinal },
                    { "dataTypeName", dataTypeName },
                    { "fieldType", fieldType }
                }
            };
        }
    }
}
