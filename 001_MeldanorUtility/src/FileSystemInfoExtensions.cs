using System;
using System.IO;

namespace Meldanor.Utility
{
	public static class FileSystemInfoExtensions
	{
		/// <summary>Calls <see cref="FileSystemInfo.Refresh"/> then returns <see cref="FileSystemInfo.Exists"/>.</summary>
		public static Boolean RefreshExists( this FileSystemInfo info )
		{
			if( info == null ) throw new ArgumentNullException( nameof( info ) );

			info.Refresh();
			return info.Exists;
		}

		/// <summary>Returns a new <see cref="DirectoryInfo"/> for the full path of <paramref name="directory"/> (with '.', '..' and mixed separators resolved).</summary>
		public static DirectoryInfo Normalize( this DirectoryInfo directory )
		{
			if( directory == null ) throw new ArgumentNullException( nameof( directory ) );

			return new DirectoryInfo( Path.GetFullPath( directory.FullName ) );
		}

		/// <summary>Returns a new <see cref="FileInfo"/> for the full path of <paramref name="file"/> (with '.', '..' and mixed separators resolved).</summary>
		public static FileInfo Normalize( this FileInfo file )
		{
			if( file == null ) throw new ArgumentNullException( nameof( file ) );

			return new FileInfo( Path.GetFullPath( file.FullName ) );
		}
	}
}
