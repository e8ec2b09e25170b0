using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Text;



namespace Meldanor.Utility;




public static partial class Parse
{
    public static NameValueCollection QueryString(string queryString)
    {
        if (string.IsNullOrEmpty(queryString))
        {
            return new NameValueCollection();
        }
        
        
        if (TryParseQueryString(queryString, out NameValueCollection values))
        {
            return values;
        }
        
        throw new FormatException(
            @"The query-string's encoding is not application/x-www-form-urlencoded."
        );
    }



    public static bool TryParseQueryString(
        string queryString,
        #pragma warning disable CS8777
        [NotNullWhen(returnValue: true)] out NameValueCollection values
        #pragma warning restore CS8777
    )
    {
        if (string.IsNullOrWhiteSpace(queryString))
        {
            values = null;
            return false;
        }

        using (StringReader reader = new(queryString))
        {
            return TryParseQueryString(reader, out values);
        }
    }
    


    private enum QSState
    : int
    {
        Start,
        Key,
        Eq,
        Value,
        Amp
    }
    


    
    public static
    #pragma warning disable CS8777
    bool TryParseQueryString(TextReader reader, [NotNullWhen(returnValue: true)] out NameValueCollection values)
    #pragma warning restore CS8777
    {
        if (reader == null)
        {
            throw new ArgumentNullException(nameof(reader));
        }


        
        StringBuilder sb = new StringBuilder();
        string key = null;
        QSState state = QSState.Start;
        values = new NameValueCollection();
        int i;

        while ((i = reader.Read()) != -1)
        {
            char c = (char)i;
            switch (state)
            {
                case QSState.Start:
                    switch (c)
                    {
                        case '?':
                            
                            // Preceding '?' is optional.
                            
                            break; // Just skip it.
                        
                        case '=':
                            
                            // Start state cannot accept an '=' symbol.
                            // But a single '?' symbol is okay.
                            
                            return false; // Fail.
                        
                        case '&':
                            
                            // Expected a key but got an '&' symbol instead.
                            // Either this is an empty string or it's a hanging '?'.
                            
                            state = QSState.Amp;
                            break;
                        
                        default:
                            
                            state = QSState.Key;
                            sb.Append(c);
                            break;
                    }
                    break;
                
                case QSState.Key:
                    switch (c)
                    {
                        case '=':
                            
                            state = QSState.Eq;
                            key = sb.ToString();
                            sb.Length = 0;
                            break;
                        
                        case '&':
                            
                            state = QSState.Amp;
                            AddKeyWithValue(values, sb.ToString(), null, sb);
                            break;
                        
                        case '?':
                            
                            // Expected a non-reserved key name but got a '?' symbol instead.
                            
                            return false; // Fail.
                        
                        default:
                            
                            sb.Append(c);
                            break;
                    }
                    break;
                
                case QSState.Eq:
                    switch (c)
                    {
                        case '=':

                            // Expected a value but got another '=' symbol instead.
                            
                            return false; // Fail.
                        
                        case '&':
                            
                            // Got an '&' symbol instead of a value.
                            // Encode it as an entry with a null value.
                            
                            state = QSState.Amp;
                            AddKeyWithValue(values, key, null, sb);
                            break;
                        
                        case '?':
                            
                            // Expected a value for the key but got a '?' symbol instead.
                            
                            return false; // Fail.
                        
                        default:
                            
                            state = QSState.Value;
                            sb.Append(c);
                            break;
                    }
                    break;
                
                case QSState.Value:
                    switch (c)
                    {
                        case '=':

                            // Expected an encodable value for the key but got another '=' symbol.
                            
                            return false; // Fail.
                        
                        case '&':
                            
                            // Got the end of a value.
                            
                            state = QSState.Amp;
                            AddKeyWithValue(values, key, sb.ToString(), sb);
                            break;
                        
                        case '?':
                            
                            // Expected a value for the key but got a '?' symbol instead.
                            
                            return false; // Fail.
                        
                        default:
                            
                            state = QSState.Value;
                            sb.Append(c);
                            break;
                    }
                    break;
                
                case QSState.Amp:
                    switch (c)
                    {
                        case '=':

                            // Expected a value for the key but got another '=' symbol.
                            
                            return false; // Fail.
                        
                        case '&':
                            
                            // Multiple consecutive ampersands is okay: just ignore the extra ones.
                            
                            break;
                        
                        case '?':
                            
                            // Got a '?' symbol. The new key must not be a reserved word.
                            
                            return false; // Fail.
                        
                        default:
                            
                            sb.Append(c);
                            state = QSState.Key;
                            break;
                    }
                    break;
            }
        }



        switch (state)
        {
            case QSState.Eq: // Ended with presence of key, but no value.
                AddKeyWithValue(values, key, null, sb);
                break;

            case QSState.Key: // Ended on a key - no value, add with null value.
                AddKeyWithValue(values, sb.ToString(), null, sb);
                break;

            case QSState.Value: // Ended with an unencoded value.
                AddKeyWithValue(values, key, sb.ToString(), sb);
                break;
        }

        return true;
    }
    


    private static void AddKeyWithValue(
        NameValueCollection nvc,
        string key,
        string value,
        StringBuilder sb
    )
    {
        value ??= string.Empty;
        key = WebUtility.UrlDecode(key);
        value = WebUtility.UrlDecode(value);
        nvc.Add(key, value);
        sb.Length = 0;
    }
}
