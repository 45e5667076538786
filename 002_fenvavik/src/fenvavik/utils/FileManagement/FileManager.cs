using System.IO;

namespace fenvavik.utils.FileManagement
{
    /// <summary>
    /// Sizes and copies of folders.
    /// </summary>
    public class FileManager
    {
        /// <summary>
        /// Bytes of the files in the folder, and with recursive those of its subfolders too.
        /// </summary>
        public static long DirectorySize(string path, bool recursive)
        {
            long size = 0;
            foreach (string file in Directory.GetFiles(path))
            {
                size += new FileInfo(file).Length;
            }
            if (recursive)
            {
                foreach (string dir in Directory.GetDirectories(path))
                {
                    size += DirectorySize(dir, true);
                }
            }
            return size;
        }

        /// <summary>
        /// Copies the folder src with its files and subfolders into dst, which is made if needed;
        /// files already there are overwritten.
        /// </summary>
        public static void copyDirectory(string src, string dst)
        {
            Directory.CreateDirectory(dst);
            foreach (string file in Directory.GetFiles(src))
            {
                File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            }
            foreach (string dir in Directory.GetDirectories(src))
            {
                copyDirectory(dir, Path.Combine(dst, Path.GetFileName(dir)));
            }
        }
    }
}
