/*
 * Adds up the byte lengths of every file in a folder and all its subfolders, so an empty folder
 * gives zero.
 */
using System.IO;
using System.Linq;

namespace Common
{
    public static class GetFileSize
    {
        /// <summary>
        /// 文件夹及其子文件夹中所有文件的总字节数
        /// </summary>
        public static long GetDirectorySpace(string dirPath)
        {
            return new DirectoryInfo(dirPath).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
        }
    }
}
