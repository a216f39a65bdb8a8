// Stand-in for SchwabenCode.QuickIO's QuickIOFileInfo: the file's names over System.IO.FileInfo.
using System.IO;

namespace SchwabenCode.QuickIO
{
    public class QuickIOFileInfo
    {
        private readonly FileInfo info;

        public QuickIOFileInfo(string path)
        {
            info = new FileInfo(path);
        }

        public string FullName => info.FullName;

        public string Name => info.Name;
    }
}
