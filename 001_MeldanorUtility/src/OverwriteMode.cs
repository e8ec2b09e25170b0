using System;

namespace Meldanor.Utility
{
	/// <summary>What <see cref="CopyDirectoryInfoExtensions"/> does when a destination file already exists.</summary>
	public enum OverwriteMode
	{
		/// <summary>Copy over the existing file.</summary>
		Overwrite,
		/// <summary>Throw an <see cref="System.IO.IOException"/>.</summary>
		Throw,
		/// <summary>Keep the existing file and return it.</summary>
		DoNotOverwrite,
		/// <summary>Copy over the existing file only when the source's <see cref="System.IO.FileSystemInfo.LastWriteTimeUtc"/> is later; otherwise keep it.</summary>
		IfNewer
	}
}
