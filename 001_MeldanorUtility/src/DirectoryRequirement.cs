using System;

namespace Meldanor.Utility
{
	/// <summary>What <see cref="DirectoryInfo2"/> requires of a directory path.</summary>
	public enum DirectoryRequirement
	{
		/// <summary>No requirement: the path only has to be valid.</summary>
		None = 0,
		/// <summary>The directory must exist.</summary>
		Extant,
		/// <summary>The directory must not exist.</summary>
		Absent,
		/// <summary>The parent directory must exist.</summary>
		ExtantParentDirectory,
		/// <summary>The parent directory must exist and the directory itself must not.</summary>
		ExtantParentDirectoryNotLeaf,
		/// <summary>The directory is created when it does not exist.</summary>
		CreateIfNotExists
	}
}
