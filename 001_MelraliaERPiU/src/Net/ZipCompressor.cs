/*
 * Extracts update archives next to themselves and compresses text for transfer. DeCompressFile2
 * turns backslashes into the local separator, so Windows-style paths work on any platform. It then
 * writes each entry under the archive's folder, overwriting existing files. CompressToBaseString
 * gzips the UTF-8 bytes of a string and Base64-encodes the result.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 업데이트 파일 압축 해제와 문자열 압축
    /// </summary>
    public static class ZipCompressor
    {
        /// <summary>
        /// 압축파일의 모든 항목을 압축파일이 있는 폴더에 덮어써서 푼다.
        /// </summary>
        /// <param name="zipPath">'\'로 이어진 경로도 받는다</param>
        public static void DeCompressFile2(string zipPath)
        {
            // Example: under Mono on Linux "patch\a.zip" becomes "patch/a.zip"; on Windows the
            // path is unchanged.
            string path = zipPath.Replace('\\', Path.DirectorySeparatorChar);
            string folder = Path.GetDirectoryName(path);

            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Backslashes in entry names become '/', which Path.Combine accepts as a
                    // separator on both platforms.
                    string target = Path.Combine(folder, entry.FullName.Replace('\\', '/'));
                    // An empty Name means the entry is a folder, so only the directory is created.
                    if (entry.Name.Length == 0)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    // ExtractToFile does not create folders, so the parent is made first.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }

        /// <summary>
        /// 문자열을 GZip으로 압축하여 Base64 문자열로 돌려준다.
        /// </summary>
        public static string CompressToBaseString(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    gz.Write(data, 0, data.Length);
                }
                // Runs after the GZipStream is disposed, because disposal writes the final block
                // and footer. ToArray still works even though disposal closed the MemoryStream.
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
