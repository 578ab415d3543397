/*
 * Wraps basic file read, write, copy and delete operations so they report a FileState code instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelriRo.Utils.APPLib.Ini
{
    public static class FileUtil
    {
        /// <summary>
        /// Type of file processing result
        /// </summary>
        public enum FileState
        {
            NoError = 0, // No error
            ErrorNotExist = 1, // Missing file
            ErrorOpenFailed = 2, // File open failed
            ErrorWriteFailed = 3, // File write failed
            ErrorCopyFailed = 4, // File copy failed
            ErrorDeleteFailed = 5 // File deleting failed
        }

        /// <summary>
        /// Returns the non-empty lines and a status; a missing file gives ErrorNotExist with an
        /// empty list.
        /// </summary>
        public static Tuple<FileState, List<string>> FileRead(string filePath)
        {
            var ret = FileState.NoError;
            List<string> lines = new List<string>();

            if (!File.Exists(filePath))
            {
                ret = FileState.ErrorNotExist;
            }
            else
            {
                try
                {
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        while (!sr.EndOfStream)
                        {
                            var data = sr.ReadLine();
                            // Only zero-length lines are dropped; whitespace-only lines are kept,
                            // which callers such as GetAddTypeFileData trim themselves.
                            if (!string.IsNullOrEmpty(data))
                            {
                                lines.Add(data);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Lines already read before the exception stay in the returned list.
                    ret = FileState.ErrorOpenFailed;
                }
            }

            return new Tuple<FileState, List<string>>(ret, lines);
        }

        public static FileState FileWrite(string filePath, string writeBuffer, System.Text.Encoding encoding)
        {
            var ret = FileState.NoError;

            try
            {
                // append=false overwrites any existing file; WriteLine adds a trailing newline
                // after the buffer.
                using (StreamWriter sw = new StreamWriter(filePath, false, encoding))
                {
                    sw.WriteLine(writeBuffer);
                }
            }
            catch (Exception)
            {
                ret = FileState.ErrorWriteFailed;
            }

            return ret;
        }

        public static FileState FileCopy(string originFileName, string destFileName, bool overwrite = true)
        {
            var ret = FileState.NoError;
            try
            {
                // A missing source is not an error: nothing is copied and NoError is returned.
                if (File.Exists(originFileName))
                {
                    FileInfo fi = new FileInfo(originFileName);
                    fi.CopyTo(destFileName, overwrite);
                }
            }
            catch (Exception)
            {
                ret = FileState.ErrorCopyFailed;
            }

            return ret;
        }

        public static FileState FileDelete(string filePath)
        {
            var ret = FileState.NoError;

            try
            {
                // Deleting a file that does not exist counts as success.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception)
            {
                ret = FileState.ErrorDeleteFailed;
            }

            return ret;
        }
    }
}
