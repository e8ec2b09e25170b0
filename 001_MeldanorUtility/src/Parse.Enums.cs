/*
 * Parses enum member text through EnumParser.TryParse, either case-sensitively or ignoring case.
 * The throwing pair raise FormatException naming the input and the enum type, and the nullable
 * pair return null instead.
 */
using System;



namespace Meldanor.Utility;




public static partial class Parse
{
    public static TEnum Enum<TEnum>(string value)
    where TEnum : struct, Enum
    {
        if (EnumParser.TryParse(value, ignoreCase: false, out TEnum parsed))
        {
            return parsed;
        }
        
        // Fmt fills the message with the raw input and the enum's short type name.
        throw new FormatException(
           "Failed to parse argument value \"{0}\" as a {1} enum value using case-sensitive parsing."
               .Fmt(value, typeof(TEnum).Name)
        );
    }
    


    public static TEnum EnumCI<TEnum>(string value)
    where TEnum : struct, Enum
    {
        if (EnumParser.TryParse(value, ignoreCase: true, out TEnum parsed))
        {
            return parsed;
        }
        
        throw new FormatException(
            "Failed to parse argument value \"{0}\" as a {1} enum value using case-insensitive parsing."
                .Fmt(value, typeof(TEnum).Name)
        );
    }



    public static TEnum? NullableEnum<TEnum>(string value)
    where TEnum : struct, Enum
    {
        // Null is turned into null before EnumParser sees it, so the parser's own null handling
        // only reaches the throwing methods.
        if (value == null)
        {
            return null;
        }



        if (! EnumParser.TryParse(value, ignoreCase: false, out TEnum parsed))
        {
            return null;
        }
        
        return parsed;
    }



    /// <summary>
    /// Same as NullableEnum, except that ignoreCase is true, so differently cased names also match.
    /// </summary>
    public static TEnum? NullableEnumInvCI<TEnum>(string value)
    where TEnum : struct, Enum
    {
        if (value == null)
        {
            return null;
        }



        if (! EnumParser.TryParse(value, ignoreCase: true, out TEnum parsed))
        {
            return null;
        }
        
        return parsed;
    }
}
