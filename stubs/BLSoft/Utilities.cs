// Stand-in for BLSoft, the maker's library: the maker's folder under the common application data.
using System;
using System.IO;

namespace BLSoft
{
    public static class Utilities
    {
        public static string BaseCommonAppPath()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BLSoft");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
