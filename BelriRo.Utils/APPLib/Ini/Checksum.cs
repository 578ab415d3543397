/*
 * Computes MD5, SHA-1 or SHA-256 digests of files as uppercase hex and can write a checksum
 * listing for several files into the temp folder. GetHashFilePath calls GetFileChecksum once per
 * file and hands the collected "hash name" lines to FileUtil.FileWrite. Both methods report any
 * failure as null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BelriRo.Utils.APPLib.Ini
{
    public static class Checksum
    {
        private const string ExtensionMd5 = ".md5";
        private const string ExtensionSha1 = ".sha1";
        private const string ExtensionSha256 = ".sha256";
        private const string ChecksumFileName = "checksum";

        /// <summary>
        /// Returns null for ChecksumType.None, an unknown type, or any I/O or hashing exception.
        /// </summary>
        public static string GetFileChecksum(string filePath, ChecksumType hash = ChecksumType.Md5)
        {
            HashAlgorithm hasher;
            try
            {
                // FileShare.Read lets other readers keep the file open while it is hashed.
                using (var targetStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] hashBytes;
                    switch (hash)
                    {
                        case ChecksumType.Md5:
                            hasher = new MD5CryptoServiceProvider();
                            hashBytes = hasher.ComputeHash(targetStream);
                            break;
                        case ChecksumType.Sha1:
                            hasher = new SHA1CryptoServiceProvider();
                            hashBytes = hasher.ComputeHash(targetStream);
                            break;
                        case ChecksumType.Sha256:
                            hasher = new SHA256CryptoServiceProvider();
                            hashBytes = hasher.ComputeHash(targetStream);
                            break;
                        case ChecksumType.None:
                        default:
                            return null;
                    }
                    // Each byte becomes two uppercase hex digits, so MD5 gives 32 characters,
                    // SHA-1 40 and SHA-256 64; e.g. bytes 0x0A,0xFF give "0AFF".
                    return hashBytes.Aggregate(string.Empty, (current, b) => current + b.ToString("X2"));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the path of the written listing, or null when the type is None, the list is
        /// empty, no file could be hashed, or the write fails. A null list throws.
        /// </summary>
        public static string GetHashFilePath(List<string> listFilePath, ChecksumType hash = ChecksumType.Md5)
        {
            var tempListFilePath = new List<string>();
            if (hash == ChecksumType.None || listFilePath.Count == 0)
            {
                return null;
            }

            foreach (string filePath in listFilePath)
            {
                // Entries that are empty or end in a directory separator have no file name to list
                // and are skipped.
                if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(Path.GetFileName(filePath)))
                {
                    continue;
                }

                string checksum = GetFileChecksum(filePath, hash);
                if (string.IsNullOrEmpty(checksum))
                {
                    continue;
                }

                // Listing line format is the hash, one space, then the bare file name, e.g.
                // "0AFF... report.csv".
                tempListFilePath.Add(checksum + " " + Path.GetFileName(filePath));
            }

            if (!tempListFilePath.Any())
            {
                return null;
            }

            // Fixed name in the temp folder, so each call with the same type overwrites the
            // previous listing, e.g. "<temp>\checksum.md5".
            var calcFilePath = Path.GetTempPath() + ChecksumFileName;
            switch (hash)
            {
                case ChecksumType.Md5:
                    calcFilePath += ExtensionMd5;
                    break;
                case ChecksumType.Sha1:
                    calcFilePath += ExtensionSha1;
                    break;
                case ChecksumType.Sha256:
                    calcFilePath += ExtensionSha256;
                    break;
                case ChecksumType.None:
                default:
                    break;
            }

            // FileWrite overwrites and ends the text with a newline; lines are joined with the
            // platform newline.
            if (FileUtil.FileWrite(calcFilePath, string.Join(Environment.NewLine, tempListFilePath), new UTF8Encoding()) != FileUtil.FileState.NoError)
            {
                return null;
            }

            return calcFilePath;
        }
    }
}
