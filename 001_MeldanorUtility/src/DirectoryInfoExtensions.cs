/*
 * Extension methods that build file and directory paths under a DirectoryInfo and test
 * parent/child and ancestor/descendant relationships. Building is done with Path.Combine on the
 * directory's FullName. The containment tests pass both sides through Normalize, append a trailing
 * separator, and compare with ordinal case-insensitive rules. The Is* methods are the
 * reversed-argument forms of the Contains* methods, and they never check for existence.
 */
using System;
using System.IO;

namespace Meldanor.Utility {
	public static class DirectoryInfoExtensions {
		/// <summary>
		/// Both separator styles are trimmed, whatever the platform.
		/// </summary>
		private static readonly Char[] _slashes = new Char[] { '\\', '/' };

		public static FileInfo GetFile( this DirectoryInfo dir, string fileName ) {
			return dir.CombinePathToFile( fileName );
		}

		public static DirectoryInfo GetSubdirectory( this DirectoryInfo dir, string dirName ) {
			return dir.CombinePathToDir( dirName );
		}

		/// <summary>
		/// Combines the <paramref name="relativePath"/> with the directory through <see cref="Path.Combine" />,
		/// and creates a new <see cref="FileInfo" /> instance for this new path.
		/// The path does not need to exist, and the <see cref="FileInfo" />'s existential state will not be refreshed.
		/// A leading directory separator in <paramref name="relativePath" /> will be trimmed.
		/// </summary>
		/// <remarks>
		/// Thrown exceptions are the same as <see cref="Path.Combine" />'s exceptions.
		/// </remarks>
		public static FileInfo CombinePathToFile( this DirectoryInfo dir, string relativePath ) {
			if( dir == null ) throw new ArgumentNullException( nameof(dir) );
			if( relativePath == null ) throw new ArgumentNullException( nameof( relativePath ) );

			// Path.Combine discards the directory when the second part is rooted, so "\logs\a.txt"
			// is trimmed to "logs\a.txt" first. The params overloads below do no such trimming.
			relativePath = relativePath.TrimStart( _slashes );
			return new FileInfo( Path.Combine( dir.FullName, relativePath ) );
		}

		public static FileInfo CombinePathToFile( this DirectoryInfo dir, params string[] paths ) {
			return new FileInfo(Combine(dir, paths));
		}

		public static DirectoryInfo CombinePathToDir( this DirectoryInfo dir, string relativePath ) {
			if( dir == null ) throw new ArgumentNullException( nameof( dir ) );
			if( relativePath == null ) throw new ArgumentNullException( nameof( relativePath ) );

			relativePath = relativePath.TrimStart( _slashes );
			return new DirectoryInfo( Path.Combine( dir.FullName, relativePath ) );
		}

		public static DirectoryInfo CombinePathToDir( this DirectoryInfo dir, params string[] paths ) {
			return new DirectoryInfo( Combine( dir, paths ) );
		}

		public static string Combine( this FileSystemInfo fsi, params string[] paths ) {
			if( fsi == null ) throw new ArgumentNullException( nameof( fsi ) );

			if( paths == null ) throw new ArgumentNullException( nameof( paths ) );
			if( paths.Length == 0 ) throw new ArgumentException( "Value cannot be empty.", nameof( paths ) );

			// The 1-, 2- and 3-part Path.Combine overloads avoid building an array. Longer inputs
			// get a new array with FullName at index 0 and the paths shifted up by one.
			if( paths.Length == 1 )
			{
				return Path.Combine( fsi.FullName, paths[0] );
			}
			else if( paths.Length == 2 )
			{
				return Path.Combine( fsi.FullName, paths[0], paths[1] );
			}
			else if( paths.Length == 3 )
			{
				return Path.Combine( fsi.FullName, paths[0], paths[1], paths[2] );
			}
			else
			{
				String[] arr = new String[paths.Length + 1];
				arr[0] = fsi.FullName;
				Array.Copy( paths, 0, arr, 1, paths.Length );
				return Path.Combine( arr );
			}
		}

		/// <summary>
		/// A trailing separator keeps prefix tests from matching siblings. For example, "C:\foo\"
		/// is not a prefix of "C:\foobar\x", whereas "C:\foo" would be.
		/// </summary>
		public static string GetFullNameWithTrailingSeparator( this DirectoryInfo dir ) {
			if( dir == null ) throw new ArgumentNullException( nameof( dir ) );

			String fullName = dir.FullName;

			// A name already ending in either separator is returned unchanged, so no doubled
			// separator is added.
			if( fullName.EndsWith( Path.DirectorySeparatorChar ) )    return fullName;
			if( fullName.EndsWith( Path.AltDirectorySeparatorChar ) ) return fullName;

			return fullName + Path.DirectorySeparatorChar;
		}

		public static Boolean IsChildOf( this FileInfo file, DirectoryInfo parent ) {
			return ContainsChild( parent, file, checkExists: false );
		}

		public static Boolean IsDescendantOf( this FileInfo file, DirectoryInfo ancestor ) {
			return ContainsDescendant( ancestor, file, checkExists: false );
		}

		public static Boolean IsChildOf( this DirectoryInfo dir, DirectoryInfo parent ) {
			return ContainsChild( parent, dir, checkExists: false );
		}

		public static Boolean IsDescendantOf( this DirectoryInfo dir, DirectoryInfo ancestor ) {
			return ContainsDescendant( ancestor, dir, checkExists: false );
		}

		public static Boolean ContainsChild( this DirectoryInfo directory, FileInfo file, Boolean checkExists ) {
			if( directory == null ) throw new ArgumentNullException( nameof( directory ) );
			if( file      == null ) throw new ArgumentNullException( nameof( file ) );

			if( checkExists && !file.Exists ) return false;

			DirectoryInfo? candidateParent = file.Directory;
			// Directory is null when the file path has no parent, and this is treated as an error
			// rather than as false.
			if( candidateParent == null ) throw new DirectoryNotFoundException( "FileInfo.Directory returned null." );

			String normalizedCandidateParentDirPath = candidateParent.Normalize().GetFullNameWithTrailingSeparator();
			String normalizedDirectoryFullNameWithSlash = directory.Normalize().GetFullNameWithTrailingSeparator();

			// A direct child means the file's own directory equals this directory after
			// normalization, compared case-insensitively.
			return StringComparer.OrdinalIgnoreCase.Equals( normalizedDirectoryFullNameWithSlash, normalizedCandidateParentDirPath );
		}

		public static Boolean ContainsChild( this DirectoryInfo directory, DirectoryInfo dir, Boolean checkExists ) {
			if( directory == null ) throw new ArgumentNullException( nameof( directory ) );
			if( dir       == null ) throw new ArgumentNullException( nameof( dir ) );

			if( checkExists && !dir.Exists ) return false;

			DirectoryInfo? candidateParent = dir.Parent;
			// A root directory has no parent, so asking whether it is anyone's child throws.
			if( candidateParent == null ) throw new DirectoryNotFoundException( "DirectoryInfo.Parent returned null." );

			var normalizedCandidateParentDirPath = candidateParent.Normalize().GetFullNameWithTrailingSeparator();
			var normalizedDirectoryFullNameWithSlash = directory.Normalize().GetFullNameWithTrailingSeparator();

			return StringComparer.OrdinalIgnoreCase.Equals( normalizedDirectoryFullNameWithSlash, normalizedCandidateParentDirPath ); 
		}

		public static Boolean ContainsDescendant( this DirectoryInfo directory, FileInfo file, Boolean checkExists ) {
			if( directory == null ) throw new ArgumentNullException( nameof( directory ) );
			if( file      == null ) throw new ArgumentNullException( nameof( file ) );

			if( checkExists && !file.Exists ) return false;

			String normalizedFilePath = file.Normalize().FullName;
			String normalizedDirectoryFullNameWithSlash = directory.Normalize().GetFullNameWithTrailingSeparator();

			// A descendant is any path under this directory's prefix with a separator. For
			// example, "C:\a\b\c.txt" is under "C:\a\", but "C:\ab\c.txt" is not.
			return normalizedFilePath.StartsWith( normalizedDirectoryFullNameWithSlash, StringComparison.OrdinalIgnoreCase );
		}

		public static Boolean ContainsDescendant( this DirectoryInfo directory, DirectoryInfo dir, Boolean checkExists ) {
			if( directory == null ) throw new ArgumentNullException( nameof( directory ) );
			if( dir       == null ) throw new ArgumentNullException( nameof( dir ) );

			if( checkExists && !dir.Exists ) return false;

			String normalizedFilePath = dir.Normalize().GetFullNameWithTrailingSeparator();
			String normalizedDirectoryFullNameWithSlash = directory.Normalize().GetFullNameWithTrailingSeparator();

			// Both sides carry a trailing separator, so the length check stops a directory from
			// counting as its own descendant.
			return normalizedFilePath.Length > normalizedDirectoryFullNameWithSlash.Length && normalizedFilePath.StartsWith( normalizedDirectoryFullNameWithSlash, StringComparison.OrdinalIgnoreCase );
		}

	}
}
