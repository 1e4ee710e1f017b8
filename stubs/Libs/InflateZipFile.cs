// Stand-in for the maker's zip reader (ZipHelper.InflateZipFile), over System.IO.Compression.ZipArchive.
// The zip is read into memory when opened, so the file is not held open after OpenZipFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace ZipHelper
{
    /// <summary>Opens a zip, lists its entries and writes single entries out to files.</summary>
    public class InflateZipFile
    {
        private ZipArchive archive;

        /// <summary>The entries of the zip last opened, in the order of its central directory.</summary>
        public List<FileHeader> ZipDir { get; private set; }

        /// <summary>Reads the zip at path and lists its entries in ZipDir.</summary>
        public void OpenZipFile(string path)
        {
            this.archive = new ZipArchive(new MemoryStream(File.ReadAllBytes(path)), ZipArchiveMode.Read);
            this.ZipDir = new List<FileHeader>();
            foreach (ZipArchiveEntry entry in this.archive.Entries)
            {
                this.ZipDir.Add(new FileHeader(entry));
            }
        }

        /// <summary>
        /// Writes the entry's content to targetPath. Encrypted zips are not supported, so a password must
        /// be null. overwrite replaces an existing file (else IOException); createFolder creates the
        /// target's folder when it is missing.
        /// </summary>
        public void DecompressZipFile(FileHeader entry, string password, string targetPath, bool overwrite, bool createFolder)
        {
            if (password != null)
            {
                throw new NotSupportedException();
            }
            if (createFolder)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetPath)));
            }
            entry.Entry.ExtractToFile(targetPath, overwrite);
        }
    }
}
