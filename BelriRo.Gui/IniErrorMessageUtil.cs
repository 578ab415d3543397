/*
 * Turns an INI parse error code and its detail strings into one message for the user. Each case
 * adds pieces to a list: a headline from the string table, a blank line, then tips that name the
 * offending section or key. The pieces are joined with no separator, so every space and line break
 * must be added explicitly. The mode changes only the headline for a missing file, and codes
 * without a case produce an empty string.
 */
using BelriRo.Gui.Strings;
using BelriRo.Utils.APPLib.Ini;
using static BelriRo.Utils.APPLib.Ini.ConfigurationControlBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelriRo.Gui
{
    /// <summary>
    /// <para>Util of Error Message(BelriRoSetupTest.ini)</para>
    /// </summary>
    public static class IniErrorMessageUtil
    {
        /// <summary>
        /// <para>Make Message(Error Message when it reads the BelriRoSetupTest.ini)</para>
        /// </summary>
        /// <param name="errcode">errcode</param>
        /// <param name="errorDetails">errorDetails</param>
        /// <param name="mode">CommonUtil.Mode</param>
        /// <returns>Message</returns>
        public static string MakeMessage(ParseIniFileError errcode, List<String> errorDetails, CommonUtil.Mode mode)
        {
            //Error Message when it reads the INI or ini
            var errText = new List<string>();

            // errorDetails must be non-null for the cases that check its Count. Only the first one
            // or two entries are used, and a missing entry is simply left out of the message.
            switch (errcode)
            {

                // The four syntax cases share one layout: headline, blank line, then the tip
                // followed by the first detail, if there is one.
                case ParseIniFileError.SyntaxErrorInvalidSectionDefinition:
                    errText.Add(StringTable_Main.Error_InvalidSection);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_InvalidSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        errText.Add(errorDetails[0]);
                    }
                    break;

                case ParseIniFileError.SyntaxErrorDuplicatedSection:
                    errText.Add(StringTable_Main.Error_DuplicateSection);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        errText.Add(errorDetails[0]);
                    }
                    break;

                case ParseIniFileError.SyntaxErrorInvalidKeyDefinition:
                    errText.Add(StringTable_Main.Error_InvalidKey);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_InvalidKey + " ");
                    if (errorDetails.Count > 0)
                    {
                        errText.Add(errorDetails[0]);
                    }
                    break;

                case ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition:
                    errText.Add(StringTable_Main.Error_DuplicateKey);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DuplicateKey + " ");
                    if (errorDetails.Count > 0)
                    {
                        errText.Add(errorDetails[0]);
                    }
                    break;

                // This case uses no details. It picks the proxy wording when mode is Proxy and
                // ends with the default-setup tip.
                case ParseIniFileError.FileNotFound:
                    errText.Add(mode == CommonUtil.Mode.Proxy ? StringTable_Main.Error_ProxyFileNotFound : StringTable_Main.Error_FileNotFound);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DefaultSetup);
                    break;

                case ParseIniFileError.SameContentOfSection:
                    errText.Add(StringTable_Main.Error_DuplicateKey);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        errText.Add(errorDetails[0]);
                    }
                    break;

                // Expects the details as section, then key. Example: ["Etc", "snmpv3.pri_key"]
                // gives the headline, two newlines, the section tip followed by " [Etc]\n", then
                // the key tip followed by " snmpv3.pri_key". With no details, the section line
                // becomes just "\n".
                case ParseIniFileError.MissingIndispensableKeyDefinition:
                    errText.Add(StringTable_Main.Error_InvalidKey);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        errText.Add("[" + errorDetails[0] + "]\n");
                    }
                    else
                    {
                        errText.Add("\n");
                    }
                    errText.Add(StringTable_Main.TipInfo_InvalidKey + " ");
                    if (errorDetails.Count > 1)
                    {
                        errText.Add(errorDetails[1]);
                    }
                    break;

                // The section and key names are fixed here rather than taken from errorDetails,
                // which this case ignores.
                case ParseIniFileError.RangeStartLargerValueThanRangeEnd:
                    errText.Add(StringTable_Main.Error_InvalidIPAddress);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DuplicateSection + " ");
                    errText.Add("[DeviceTarget.IPRange]\n");
                    errText.Add(StringTable_Main.TipInfo_InvalidKey + " ");
                    errText.Add("range.start\n");
                    errText.Add(StringTable_Main.TipInfo_InvalidKey + " ");
                    errText.Add("range.end\n");
                    break;
                // The names are fixed here too. An extra line break separates the key name from
                // the DES key explanation.
                case ParseIniFileError.SnmpV3WellKnownSimpleDesKeyError:
                    errText.Add(StringTable_Main.Error_InvalidKey);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(StringTable_Main.TipInfo_DuplicateSection + " ");
                    errText.Add("[Etc]\n");
                    errText.Add(StringTable_Main.TipInfo_InvalidKey + " ");
                    errText.Add("snmpv3.pri_key\n");
                    errText.Add(Environment.NewLine);
                    errText.Add(StringTable_Main.Error_SpecKeyDES);
                    break;

                // Formatting the enum value prints its name, for example "<label>: FileIoError",
                // after the error-code label.
                case ParseIniFileError.FileIoError:
                    errText.Add(StringTable_Main.Error_Internal);
                    errText.Add(Environment.NewLine + Environment.NewLine);
                    errText.Add(string.Format("{0}: {1}", StringTable_Main.TipInfo_ErrorCode, errcode) );
                    break;
            }

            // string.Join with an empty separator concatenates the pieces as they are, and an
            // empty list yields "".
            return string.Join(string.Empty, errText);
        }
    }
}
