// Whether a file can be opened with no one else sharing it (another program writing it holds it open).
using System;
using System.IO;

namespace SelnoVo
{
    internal static class Functions
    {
        internal static bool FileAccessibleExclusively(string path)
        {
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
                    return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
