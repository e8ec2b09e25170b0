/*
 * Builds DirectoryInfo objects from path strings and reports failures as messages instead of
 * exceptions. Every public overload funnels into the four-argument TryNew. That method rejects
 * blank paths, constructs the DirectoryInfo, and then applies a DirectoryRequirement such as
 * existence, absence, an existing parent, or creation. The listed path and IO exceptions are
 * caught and turned into their messages.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;

namespace Meldanor.Utility {
	public static class DirectoryInfo2 {
		/// <summary>
		/// Returns a <see cref="DirectoryInfo"/> instance if successful, or a <see cref="string"/> error message if invalid.
		/// </summary>
		[DoesNotThrow]
		public static OneOf<DirectoryInfo, string> TryNew( string fileName ) {
			// With DirectoryRequirement.None, failure can only come from an invalid path, so a
			// plain message is enough.
			if( TryNew( fileName, DirectoryRequirement.None, out DirectoryInfo? directoryInfo, out string? errorMessage ) ) {
				return directoryInfo;
			} else {
				return errorMessage;
			}
		}

		/// <summary>
		/// Returns a <see cref="DirectoryInfo"/> instance if successful, or a <see cref="string"/> error message if invalid.
		/// </summary>
		[DoesNotThrow]
		public static OneOf<DirectoryInfo, (DirectoryInfo directoryInfo, string errorMessage), string> TryNew( string fileName, DirectoryRequirement requires ) {
			if( TryNew( fileName, requires, out DirectoryInfo? directoryInfo, out string? errorMessage ) ) {
				if( errorMessage != null ) {
					return (directoryInfo!, errorMessage!);
				} else {
					return directoryInfo!;
				}
			} else {
				// When the requirement fails, the path itself was valid and directoryInfo is kept,
				// so the caller gets both the object and the reason. Blank or invalid paths give
				// only the message.
				if( directoryInfo != null ) {
					return (directoryInfo!, errorMessage!);
				} else {
					return errorMessage!;
				}
			}
		}

		[DoesNotThrow]
		public static bool TryNew(
			[NotNullWhen(true), ValidatedNotNull]       string?        fileName,
			[NotNullWhen(true)                ] out     DirectoryInfo? directoryInfo
		)
		{
			return TryNew( fileName, DirectoryRequirement.None, out directoryInfo, out _ );
		}

		[DoesNotThrow]
		public static bool TryGetExtantDirectory(
			[NotNullWhen(true), ValidatedNotNull]       string?        fileName,
			[NotNullWhen(true)                ] out     DirectoryInfo? directoryInfo,
			                                     out     string?        errorMessage
		)
		{
			return TryNew( fileName, DirectoryRequirement.Extant, out directoryInfo, out errorMessage );
		}

		[DoesNotThrow]
		public static bool TryGetOrCreateDirectory(
			[NotNullWhen(true), ValidatedNotNull]       string?        fileName,
			[NotNullWhen(true)                ] out     DirectoryInfo? directoryInfo,
			                                     out     string?        errorMessage
		)
		{
			return TryNew( fileName, DirectoryRequirement.CreateIfNotExists, out directoryInfo, out errorMessage );
		}

		/// <summary>
		/// Creates a new <see cref="DirectoryInfo"/> instance, returns success=true if it succeeds and the <paramref name="requires"/> requirement is met.
		/// 
		/// Failure does not imply the inputs were invalid, it might just mean that the directory is legitimate but the permissions to access it are insufficient at this time.
		/// </summary>
		[DoesNotThrow]
		public static bool TryNew(
			                          string?        directoryPath,
			                          DirectoryRequirement requires,
			[NotNullWhen(true) ] out  DirectoryInfo? directoryInfo,
			[NotNullWhen(false)] out  string?        errorMessage
		)
		{
			// Null, empty and whitespace-only paths are refused before any DirectoryInfo is
			// constructed.
			if( String.IsNullOrWhiteSpace( directoryPath ) ) {
				directoryInfo = null;
				errorMessage = "Provided file name is empty.";
				return false;
			}

			try {
				directoryInfo = new DirectoryInfo( directoryPath );

				// A null message means the requirement is met, and that alone decides success.
				errorMessage = EnforceDirectoryRequirement( directoryInfo, requires );
				return errorMessage == null;
			} catch( ArgumentException argEx )
			{
				directoryInfo = null;
				errorMessage = argEx.Message ?? "ArgumentException";
				return false;
			} catch( UnauthorizedAccessException uaEx )
			{
				directoryInfo = null;
				errorMessage = uaEx.Message ?? "UnauthorizedAccessException";
				return false;
			} catch( PathTooLongException plEx )
			{
				directoryInfo = null;
				errorMessage = plEx.Message ?? "PathTooLongException";
				return false;
			} catch( IOException ioEx )
			{
				directoryInfo = null;
				errorMessage = ioEx.Message ?? "IOException";
				return false;
			} catch( SecurityException secEx )
			{
				directoryInfo = null;
				errorMessage = secEx.Message ?? "SecurityException";
				return false;
			} catch( NotSupportedException nsEx )
			{
				directoryInfo = null;
				errorMessage = nsEx.Message ?? "NotSupportedException";
				return false;
			}
		}

		private static String? EnforceDirectoryRequirement( DirectoryInfo leaf, DirectoryRequirement requires ) {
			switch( requires )
			{
				case DirectoryRequirement.None:
					return null;

				case DirectoryRequirement.Extant:
					return leaf.RefreshExists() ? null : "The specified directory does not exist.";

				case DirectoryRequirement.Absent:
					return leaf.RefreshExists() ? "A directory already exists with the specified path." : null as String;

				case DirectoryRequirement.ExtantParentDirectory:
				case DirectoryRequirement.ExtantParentDirectoryNotLeaf:
					// Parent is null for a root path, which therefore fails with the
					// parent-missing message.
					DirectoryInfo? parent = leaf.Parent;
					if( parent != null && parent.RefreshExists() ) {
						if( requires == DirectoryRequirement.ExtantParentDirectoryNotLeaf ) {
							return leaf.RefreshExists() ? "A directory already exists with the specified file name." : null;
						}
						return null;
					} else {
						return "The parent directory does not exist.";
					}

				case DirectoryRequirement.CreateIfNotExists:
					// DirectoryInfo.Create does nothing if the directory already exists, so this
					// succeeds for both new and existing directories. Create's IO and permission
					// errors are caught by TryNew.
					leaf.Create();
					return null;

				default:
					// Any other value is rejected as an invalid enum argument.
					throw EnumArgumentException.New( requires, nameof(requires) );
			}
		}
	}
}
