// Stand-in for the maker's zip helper entry (ZipHelper.FileHeader): one entry of a zip's central
// directory, over System.IO.Compression.ZipArchiveEntry.
using System.IO;
using System.IO.Compression;

namespace ZipHelper
{
    /// <summary>One entry of an opened zip: its name inside the zip and whether it is a folder.</summary>
    public class FileHeader
    {
        internal FileHeader(ZipArchiveEntry entry)
        {
            this.Entry = entry;
        }

        internal ZipArchiveEntry Entry { get; private set; }

        /// <summary>Path of the entry inside the zip, with '/' between folders.</summary>
        public string FileName
        {
            get { return this.Entry.FullName; }
        }

        /// <summary>Directory for a folder entry (its name ends with a separator), else Normal.</summary>
        public FileAttributes FileAttr
        {
            get
            {
                return this.Entry.FullName.EndsWith("/") || this.Entry.FullName.EndsWith("\\")
                    ? FileAttributes.Directory : FileAttributes.Normal;
            }
        }
    }
}
