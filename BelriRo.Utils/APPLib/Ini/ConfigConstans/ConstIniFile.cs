/*
 * File names for the main and proxy ini files. The path forms put a backslash in front, so a
 * folder path without a trailing separator can be joined to them by plain concatenation.
 */
namespace BelriRo.Utils.APPLib.Ini.ConfigConstans
{
    public class ConstIniFile
    {
        public const string FileName = "BelriRo.ini";
        public const string FileNameProxy = "BelriRoProxy.ini";
        public const string FilePathName = "\\" + FileName;
        public const string FilePathNameProxy = "\\" + FileNameProxy;
    }

    public class ConstProxyIniFile
    {
        /// <summary>
        /// Holds the same literal as ConstIniFile.FileNameProxy.
        /// </summary>
        public const string FileName = "BelriRoProxy.ini";
    }
}
