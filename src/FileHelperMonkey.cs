/*
 * Copies a directory tree. CopyDirectory wraps both paths and _copyAll recurses: it creates each
 * target folder, copies the files into it, then descends into every subfolder.
 */
using System;
using System.IO;

namespace LorroTia
{
    public class FileHelperMonkey
    {
        // http://msdn.microsoft.com/en-us/library/bb762914.aspx
        public static void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            _copyAll(diSource, diTarget);
        }

        private static void _copyAll(DirectoryInfo source, DirectoryInfo target)
        {
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }

            foreach (FileInfo fi in source.GetFiles())
            {
                // Overwrite is true, so a target file with the same name is replaced; target files
                // with no source counterpart are left in place.
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }

            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                _copyAll(diSourceSubDir, nextTargetSubDir);
            }
        }
    }
}
