/// <summary>
/// Holds the build's source-control revision as compile-time constants grouped in nested classes,
/// so the values are baked into any code that reads them and change only when this file is
/// regenerated.
/// </summary>
class ThisAssembly
{
    public ThisAssembly()
    {
    }
    public class Git
    {
        /// <summary>
        /// IsDirty and IsDirtyString hold the same state, as a bool and as text, so an edit to one
        /// needs the same edit to the other.
        /// </summary>
        public const bool IsDirty = false;
        public const string IsDirtyString = "false";
        public const string RepositoryUrl = "http://localhost";
        public const string Branch = "master";
        public const string Commit = "bdbfaba";
        public const string Sha = "bdbfaba943b52572266ecc6c33e949fe619722ec";
        public const string CommitDate = "2025-12-30T03:45:14-08:00";
        public const string Commits = "5";
        /// <summary>
        /// Tag is BaseTag plus the commit count and a hash: the count 5 matches Commits, and the
        /// hash after "g" begins with Sha.
        /// </summary>
        public const string Tag = "version/v37.0.0-5-gbdbfaba9";
        public const string BaseTag = "version/v37.0.0";
        public Git()
        {
        }
        public class BaseVersion
        {
            public const string Major = "0";
            public const string Minor = "0";
            public const string Patch = "0";
            public BaseVersion()
            {
            }
        }
        public class SemVer
        {
            /// <summary>
            /// Every part is a string, so parse it before comparing versions numerically.
            /// </summary>
            public const string Major = "0";
            public const string Minor = "0";
            public const string Patch = "5";
            public const string Label = "";
            public const string DashLabel = "";
            /// <summary>
            /// Source records where SemVer was taken from; Label and DashLabel are both empty here.
            /// </summary>
            public const string Source = "Tag";
            public SemVer()
            {
            }
        }
    }
}
