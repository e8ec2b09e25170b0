using System.IO;
using System.Linq;
using System.Collections.Generic;
using System;

namespace Meldanor.Utility
{
    public class EnvironmentPaths
    {
        /// <summary>
        /// Reads the specified environment variable and creates a read-only instance that exposes the directories within the value for that variable.<br/>
        /// Directories whose value cannot be read, because of files system exceptions, are ignored.
        /// </summary>
        /// <param name="environmentVariable">Name of the environment variable to read.</param>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permission.</exception>
        public static EnvironmentPaths Create(string environmentVariable) => EnvironmentPathsFactory.Create(string.IsNullOrEmpty(environmentVariable) ? null : Environment.GetEnvironmentVariable(environmentVariable));

        public EnvironmentPaths(IEnumerable<DirectoryInfo> directories)
        {
            if (directories == null)
            {
                throw new ArgumentNullException(nameof(directories));
            }
            Directories = directories.ToList();
        }

        public IReadOnlyList<DirectoryInfo> Directories { get; }

        public IEnumerable<FileInfo> FindFile(string fileName)
        {
            if (ArgEx.IsInvalid(fileName, nameof(fileName), out var ex))
            {
                throw ex;
            }
            foreach (var dir in Directories)
            {
                if (TryGetFile(dir, fileName, out var extantFile))
                {
                    yield return extantFile;
                }
            }
        }

        public FileInfo? FindFirstFileOrNull(string fileName) => FindFile(fileName).FirstOrDefault();

        private static bool TryGetFile(DirectoryInfo dir, string fileName, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out FileInfo? extantFile)
        {
            try
            {
                var file = dir.CombinePathToFile(fileName);
                if (file.RefreshExists())
                {
                    extantFile = file;
                    return true;
                }
                extantFile = null;
                return false;
            }
            catch(IOException) { extantFile = null; return false; }
            catch(UnauthorizedAccessException) { extantFile = null; return false; }
        }


        /// <summary>
        /// Returns an instance of <see cref="EnvironmentPaths" /> that has an empty <see cref="Directories"/>.
        /// </summary>
        public static EnvironmentPaths Empty { get; } = new EnvironmentPaths(Array.Empty<DirectoryInfo>());

        public static EnvironmentPaths ForCurrentProcess { get; } = EnvironmentPathsFactory.Create(Environment.GetEnvironmentVariable("PATH"));
    }
}
