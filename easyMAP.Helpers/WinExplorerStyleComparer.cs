using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace easyMAP.Helpers
{
    /// <summary>
    /// Comparer class used for sorting numbers that are represented by as strings
    /// </summary>
    public class WinExplorerStyleComparer : IComparer<string>
    {
        /// <summary>
        /// StrCmpLogicalW compares digit runs by numeric value, so "2" sorts before "10", and it
        /// ignores case.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern int StrCmpLogicalW(string x, string y);

        public int Compare(string x, string y)
        {
            return StrCmpLogicalW(x, y);
        }
    }
}
