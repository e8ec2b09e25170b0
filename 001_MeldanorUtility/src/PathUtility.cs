using System;
using System.Collections.Generic;
using System.IO;

namespace Meldanor.Utility
{
	public static class PathUtility
	{
		private static readonly HashSet<Char> _invalidFileNameChars = new HashSet<Char>( Path.GetInvalidFileNameChars() );

		/// <summary>Returns <see langword="false"/> for characters in <see cref="Path.GetInvalidFileNameChars"/> and for control characters.</summary>
		public static Boolean FileNameCharacterIsValid( Char c )
		{
			return !Char.IsControl( c ) && !_invalidFileNameChars.Contains( c );
		}
	}
}
