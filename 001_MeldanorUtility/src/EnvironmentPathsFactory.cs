/*
 * Turns a path-list string into an EnvironmentPaths by splitting it on the platform path separator
 * and wrapping each piece in a DirectoryInfo. A piece whose DirectoryInfo constructor throws one
 * of the caught exceptions is dropped, not reported.
 */
using System;
using System.IO;
using System.Security;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    internal static class EnvironmentPathsFactory
    {
        private static readonly char[] _sep = new[] { Path.PathSeparator };

        public static EnvironmentPaths Create(string pathEnvironmentVariable)
        {
            // A null, empty or all-whitespace value returns the shared Empty instance, not a new
            // object.
            if (string.IsNullOrWhiteSpace(pathEnvironmentVariable))
            {
                return EnvironmentPaths.Empty;
            }
            var pathsBits = pathEnvironmentVariable.Split(_sep);
            var directories = new List<DirectoryInfo>(pathsBits.Length);
            foreach (var pathBit in pathsBits)
            {
                // An empty piece from a doubled separator, as in "a;;b", makes the constructor
                // throw ArgumentException, so that piece is skipped.
                try
                {
                    var info = new DirectoryInfo(pathBit);
                    directories.Add(info);
                }
                catch(SecurityException) { }
                catch(UnauthorizedAccessException) { }
                catch(ArgumentException) { }
                catch(PathTooLongException) { }
            }
            return new EnvironmentPaths(directories);
        }
    }
}
