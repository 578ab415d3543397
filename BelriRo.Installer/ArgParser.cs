/*
 * Parses installer command-line arguments in a single pass inside the constructor. Arguments
 * starting with "--" are recorded as flags and become the current key. The lang=, cmd=,
 * firstinstallpath= and productmode= forms set public fields. Any other argument is stored as the
 * value of the most recent flag. Callers then read the fields, or query flags through IsEnable and
 * GetValue.
 */
using System;
using System.Collections.Generic;

namespace BelriRo.Installer
{
    public class ArgParser
    {
        /// <summary>
        /// Maps each "--" flag to either "enable" or the last bare argument that followed it.
        /// </summary>
        private readonly Dictionary<string, string> _argDic = new Dictionary<string, string>();

        public bool SilentInstall = false;
        public string SetLang = string.Empty;
        public string FirstInstallPath = string.Empty;
        public bool ProxyMode = false;

        public ArgParser(string[] args)
        {
            // Bare arguments that come before any "--" flag attach to this key. For example, args
            // {"x", "--path", "C:\a"} store "dummy"->"x" and "--path"->"C:\a".
            string key = "dummy";

            foreach (string argv in args)
            {
                if (argv.StartsWith("--"))
                {
                    // A flag keeps "enable" only if no bare argument follows it; the next bare
                    // argument overwrites it.
                    _argDic[argv] = "enable";

                    key = argv;
                }
                else if (argv.StartsWith("lang="))
                {
                    // Splitting with a count of 2 keeps any later '=' inside the value. An empty
                    // value such as "lang=" leaves SetLang unchanged.
                    string[] pair = argv.Split(("=".ToCharArray()), 2);

                    if (0 != pair[1].Length)
                    {
                        SetLang = pair[1];
                    }
                }
                else if (argv.StartsWith("cmd="))
                {
                    string[] pair = argv.Split(("=".ToCharArray()), 2);

                    // Only the exact ordinal match "silent" enables silent mode; every other cmd
                    // value is ignored.
                    if (0 == String.CompareOrdinal(pair[1], "silent"))
                    {
                        SilentInstall = true;
                    }
                }
                else if (argv.StartsWith("firstinstallpath="))
                {
                    string[] pair = argv.Split(("=".ToCharArray()), 2);

                    if (0 != pair[1].Length)
                    {
                        FirstInstallPath = pair[1];
                    }
                }
                else if (argv.StartsWith("productmode="))
                {
                    string[] pair = argv.Split(("=".ToCharArray()), 2);

                    // The match is ordinal and case-sensitive, so "belriro proxy" leaves ProxyMode
                    // false.
                    if (0 == String.CompareOrdinal(pair[1], "BelriRo Proxy"))
                    {
                        ProxyMode = true;
                    }
                }
                else
                {
                    // When several bare arguments follow one flag, each overwrites the last, so
                    // only the final one is kept.
                    _argDic[key] = argv;
                }
            }
        }

        public bool IsEnable(string arg) { return _argDic.ContainsKey(arg); }
        /// <summary>
        /// Throws KeyNotFoundException for a flag that was never given; check IsEnable first.
        /// </summary>
        public string GetValue(string arg) { return _argDic[arg]; }
    }
}
