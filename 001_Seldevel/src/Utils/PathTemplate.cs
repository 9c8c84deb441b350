using System;
using System.IO;

namespace Utils
{
    public static class PathTemplate
    {
        /// <summary>
        /// Expands environment variables and a leading "~"; with makeRooted a relative path is
        /// taken under baseFolder, or the current folder when that is null.
        /// </summary>
        public static string ExpandPath(string path, string baseFolder, bool makeRooted)
        {
            string expanded = Environment.ExpandEnvironmentVariables(path ?? string.Empty);

            if (expanded.StartsWith("~"))
            {
                expanded = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + expanded.Substring(1);
            }

            if (makeRooted)
            {
                expanded = Path.GetFullPath(Path.Combine(baseFolder ?? Environment.CurrentDirectory, expanded));
            }

            return expanded;
        }
    }
}
