/*
 * Copies a directory tree into a new subdirectory of the destination. It returns a map from each
 * source full path to the directory or file that was created or kept. The public CopyTo checks
 * that both directories exist. CopyImpl then creates the child directory, copies its files through
 * CopyFiles, and recurses into subdirectories depth-first. Cancellation is checked between files
 * and between subdirectories, so a cancelled copy stops early and returns what was already copied.
 * Per-file overwrite behaviour comes from the FileInfo CopyTo overload that takes an
 * OverwriteMode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Meldanor.Utility {
	public static class CopyDirectoryInfoExtensions {
		/// <inheritdoc cref="CopyTo(DirectoryInfo,DirectoryInfo,OverwriteMode,IProgress{FileInfo},CancellationToken)"/>
		public static IReadOnlyDictionary<String, FileSystemInfo> CopyTo(
			this DirectoryInfo directoryInfo,
			DirectoryInfo parentOfCopy,
			Boolean overwrite,
			IProgress<FileInfo>? progress = null,
			CancellationToken cancellationToken = default
		)
		{
			// false maps to Throw, so an existing destination file raises IOException rather than
			// being skipped.
			OverwriteMode overwriteMode = overwrite ? OverwriteMode.Overwrite : OverwriteMode.Throw;
			return CopyTo( directoryInfo, parentOfCopy, overwriteMode, progress, cancellationToken );
		}

		/// <param name="directoryInfo">The root directory to copy from.</param>
		/// <param name="parentOfCopy">The <strong>parent directory</strong> to copy the <paramref name="directoryInfo"/> directory's <em>contents</em> into. An additional subdirectory will be created with the same name as <paramref name="directoryInfo"/> under the <paramref name="parentOfCopy"/> directory.</param>
		public static IReadOnlyDictionary<String, FileSystemInfo> CopyTo(
			this DirectoryInfo directoryInfo,
			DirectoryInfo parentOfCopy,
			OverwriteMode overwriteMode,
			IProgress<FileInfo>? progress = null,
			CancellationToken cancellationToken = default
		)
		{
			if( directoryInfo == null ) throw new ArgumentNullException( nameof( directoryInfo ) );
			if( parentOfCopy == null ) throw new ArgumentNullException( nameof( parentOfCopy ) );

            if( !directoryInfo.Exists ) {
				throw new DirectoryNotFoundException("Source directory does not exist: \"" + directoryInfo.FullName + "\"" );
			}

			if( !parentOfCopy.Exists ) {
				throw new DirectoryNotFoundException("Destination directory does not exist: \"" + parentOfCopy.FullName + "\"" );
			}

			var results = new Dictionary<String, FileSystemInfo>();

			// Cancellation before any work returns an empty map and creates nothing.
			if( cancellationToken.IsCancellationRequested ) return results;

			CopyImpl( directoryInfo, parentOfCopy, overwriteMode, results, progress, cancellationToken );

			return results;
		}

		private static void CopyImpl(
			DirectoryInfo directoryInfo,
			DirectoryInfo parentOfCopy,
			OverwriteMode overwriteMode,
			Dictionary<String, FileSystemInfo>? results,
			IProgress<FileInfo>? progress,
			CancellationToken cancellationToken
		)
		{
			// `parentOfCopy` is the direct parent of the new child that we will create.

			DirectoryInfo childCopyDir = parentOfCopy.CreateSubdirectory( directoryInfo.Name );

			// Keys are source full names, which are unique within one traversal, so Add does not
			// meet duplicates.
			results?.Add( directoryInfo.FullName, childCopyDir );

			// Copy files
			CopyFiles(currentParent: directoryInfo, destination: childCopyDir, overwriteMode, results, progress, cancellationToken );

			// Files of a directory are copied before any of its subdirectories are visited.
			foreach( DirectoryInfo subDir in directoryInfo.GetDirectories() ) {
				if( cancellationToken.IsCancellationRequested ) break;
				CopyImpl( subDir, childCopyDir, overwriteMode, results, progress, cancellationToken );
			}
		}

		private static void CopyFiles(
			DirectoryInfo currentParent,
			DirectoryInfo destination,
			OverwriteMode overwriteMode,
			Dictionary<String, FileSystemInfo>? results,
			IProgress<FileInfo>? progress,
			CancellationToken cancellationToken
		)
		{
			foreach( FileInfo file in currentParent.GetFiles() ) {
				if( cancellationToken.IsCancellationRequested ) break;

				// Progress is reported before the copy, so the last reported file may not have
				// been copied if the copy throws.
				if( progress != null ) progress.Report( file );

				var destFileName = Path.Combine( destination.FullName, file.Name );
				// In DoNotOverwrite or IfNewer mode this may return the existing destination file,
				// and that file is what goes into the results.
				FileInfo newFile = file.CopyTo( destFileName, overwriteMode );

				results?.Add( file.FullName, newFile );
			}
		}

		public static FileInfo CopyTo( this FileInfo file, String destFileName, OverwriteMode overwriteMode )
		{
			if( file == null ) throw new ArgumentNullException( nameof( file ) );
			switch( overwriteMode )
			{
				case OverwriteMode.Overwrite:
					return file.CopyTo( destFileName, overwrite: true );

				case OverwriteMode.Throw:
					// Throw mode relies on FileInfo.CopyTo with overwrite false.
					return file.CopyTo( destFileName, overwrite: false ); // `false` means will-not-overwrite, meaning that an `IOException` will be thrown if the `destFileName` already exists at the destination.

				case OverwriteMode.DoNotOverwrite:
				case OverwriteMode.IfNewer:
					var dest = new FileInfo( destFileName );
					if( dest.Exists ) {
						// IfNewer replaces the file only when the destination is strictly older by
						// UTC write time. Equal times keep the existing file.
						if( overwriteMode == OverwriteMode.IfNewer && dest.LastWriteTimeUtc < file.LastWriteTimeUtc ) {
							return file.CopyTo( destFileName, overwrite: true );
						} else {
							return dest;
						}
					} else {
						return file.CopyTo( destFileName, overwrite: false );
					}

				default:
					// Any value not handled above is rejected as an invalid enum argument.
					throw EnumArgumentException.New( overwriteMode, nameof(overwriteMode) );
			}
		}

	}

}
