/*
 * Writes and reads UtcDateTime values through SerializationInfo in one of two layouts. Serialize
 * writes two entries (a round-trip string and Unix milliseconds) when UseV1Serialization is set,
 * and otherwise three entries that add the DateTime.ToBinary value. Deserialize tells the layouts
 * apart by MemberCount and confirms the expected names through the Try helpers. It returns a plain
 * DateTime that must be either default or of Utc kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;

namespace Meldanor.Utility.Internal{
public static class UtcDateTimeSerialization{
	public static readonly object       V1SerializationLock =  new object();
	/// <summary>
	/// This flag is mutable and global: changing it changes the layout written by every later
	/// Serialize call.
	/// </summary>
	public static bool                  UseV1Serialization  = false;

	/// <summary>
	/// The V1 and V2 keys differ in letter case, and the scans below compare names with ordinal
	/// string equality, so a V1 entry never satisfies a V2 check.
	/// </summary>
	private const string SERIALIZATION_KEYS_V1_0_ROUNDTRIP     = "Roundtrip";
	private const string SERIALIZATION_KEYS_V1_1_UNIXTIME_MS   = "UnixTimeMS";
	private const string SERIALIZATION_KEYS_V2_0_ASBINARY      = "asBinary";
	private const string SERIALIZATION_KEYS_V2_0_ROUNDTRIP     = "roundTrip";
	private const string SERIALIZATION_KEYS_V2_1_UNIXTIME_MS   = "unixTimeMS";

	public static void Serialize( UtcDateTime value, SerializationInfo info, StreamingContext context ){
		if( info == null ) throw new ArgumentNullException( "info" );

		if( UseV1Serialization )
			SerializeV1( value, info, context );
		else
			SerializeV2( value, info, context );
	}

	private static void SerializeV1( UtcDateTime value, SerializationInfo info, StreamingContext context ){
		info.AddValue( SERIALIZATION_KEYS_V1_0_ROUNDTRIP,   value.FmtInv( "O" ) );
		info.AddValue( SERIALIZATION_KEYS_V1_1_UNIXTIME_MS, value.ToUnixTimeMilliseconds()  );
	}
	
	private static void SerializeV2( UtcDateTime value, SerializationInfo info, StreamingContext context ){
		info.AddValue( SERIALIZATION_KEYS_V2_0_ASBINARY,    value.DateTime.ToBinary()       );
		info.AddValue( SERIALIZATION_KEYS_V2_0_ROUNDTRIP,   value.FmtInv( "O" )       );
		info.AddValue( SERIALIZATION_KEYS_V2_1_UNIXTIME_MS, value.ToUnixTimeMilliseconds()  );
	}

	public static DateTime Deserialize( SerializationInfo serializationInfo, StreamingContext streamingContext ){
		if( serializationInfo == null ) throw new ArgumentNullException( nameof(serializationInfo) );;

		//
		// CAUTION:
		//	We need to maintain reverse-compatibility with all previous formats, so we check for those first via MemberCount.
		//
		if( serializationInfo.MemberCount == 2 && TryDeserializeV1( serializationInfo, out string? roundtrip, out long? unixTimeMS ) ){

			// The round-trip string is tried first. RoundtripKind keeps the kind the text implies,
			// so a value ending in Z comes back as Utc, while one with an offset comes back as
			// Local and is rejected.
			if( DateTime.TryParseExact( roundtrip, "O", CultureInfo2.InvariantCultureWithIso8601, DateTimeStyles.RoundtripKind, out DateTime roundtripDateTime ) ){
				if( roundtripDateTime != default && roundtripDateTime.Kind != DateTimeKind.Utc ) throw new SerializationException( $"Failed to deserialize {nameof(UtcDateTime)} V1 value: Roundtripped {typeof(DateTime).Name} is not default nor a UTC value." );
				return roundtripDateTime;
			} else {
				// If the string does not parse, the Unix milliseconds value is used instead;
				// TryDeserializeV1 only succeeds when that entry is present.
				return DateTime2.FromUnixTimeMilliseconds( unixTimeMS!.Value );
			}
		}

		if( serializationInfo.MemberCount == 3 && TryDeserializeV2( serializationInfo, out roundtrip, out unixTimeMS, out long? asBinary ) ){
			// V2 uses only the binary value. ToBinary stores the Kind inside the encoded value, so
			// a UTC value comes back as Utc.
			DateTime value = DateTime.FromBinary( asBinary!.Value );

			if( value != default && value.Kind != DateTimeKind.Utc ) throw new SerializationException( $"Failed to deserialize {nameof(UtcDateTime)} V2 value: Binary {typeof(DateTime).Name} value is not default nor a UTC value." );

			return value;
		}

		throw new SerializationException( $"Failed to deserialize {nameof(UtcDateTime)} value: No recognized serialized values found." );
	}

	private static bool TryDeserializeV1( SerializationInfo serializationInfo, [MaybeNullWhen(false)] out string? roundtrip, [NotNullWhen(true)] out long? unixTimeMS ){

		bool foundRoundtrip    = false;
		bool foundUnixTimeMS   = false;

		roundtrip   = null;
		unixTimeMS  = null;

		var enumerator = serializationInfo.GetEnumerator();
		// The scan stops at the first name it does not recognise, so entries after a foreign name
		// are never counted.
		while( enumerator.MoveNext() ){
		
			if( enumerator.Name == SERIALIZATION_KEYS_V1_0_ROUNDTRIP ){
				foundRoundtrip = true;
				continue;
			} else if( enumerator.Name == SERIALIZATION_KEYS_V1_1_UNIXTIME_MS ){
				foundUnixTimeMS = true;
				continue;
			}

			break;
		}

		if( foundRoundtrip && foundUnixTimeMS ){
			roundtrip  = serializationInfo.GetString( SERIALIZATION_KEYS_V1_0_ROUNDTRIP );
			unixTimeMS = serializationInfo.GetInt64 ( SERIALIZATION_KEYS_V1_1_UNIXTIME_MS );
			// Both names must be present, and the result is true only when the stored string is
			// non-null.
			return roundtrip != null;
		}

		return false;
	}

	private static bool TryDeserializeV2( SerializationInfo serializationInfo, [MaybeNullWhen(false)] out string? roundtrip, [NotNullWhen(true)] out long? unixTimeMS, [NotNullWhen(true)] out long? asBinary ){

		bool foundAsBinary   = false;
		bool foundRoundtrip  = false;
		bool foundUnixTimeMS = false;

		var enumerator = serializationInfo.GetEnumerator();
		while( enumerator.MoveNext() ){

			if( enumerator.Name == SERIALIZATION_KEYS_V2_0_ASBINARY ){
				foundAsBinary = true;
				continue;
			} else if( enumerator.Name == SERIALIZATION_KEYS_V2_0_ROUNDTRIP ){
				foundRoundtrip = true;
				continue;
			} else if( enumerator.Name == SERIALIZATION_KEYS_V2_1_UNIXTIME_MS ){
				foundUnixTimeMS = true;
				continue;
			}

			break;
		}

		// The out values are filled from whichever names were found, but success requires all
		// three.
		roundtrip  = foundRoundtrip  ? serializationInfo.GetString( SERIALIZATION_KEYS_V2_0_ROUNDTRIP )  : null;
		unixTimeMS = foundUnixTimeMS ? serializationInfo.GetInt64 ( SERIALIZATION_KEYS_V2_1_UNIXTIME_MS ) : (long?)null;
		asBinary   = foundAsBinary   ? serializationInfo.GetInt64 ( SERIALIZATION_KEYS_V2_0_ASBINARY )    : (long?)null;

		return roundtrip != null && unixTimeMS.HasValue && asBinary.HasValue;
	}
}
}
