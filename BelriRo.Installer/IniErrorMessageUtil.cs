/*
 * Builds one user-facing message for an INI parse error code by concatenating localized strings
 * from StringTable_Installer. The message is usually a headline, a blank line, a tip label, and
 * the failing section or key taken from errorDetails. The pieces are joined with no separator, so
 * any spacing or newlines must be part of the pieces themselves. The mode only changes the
 * file-not-found headline. An error code without a case produces an empty string.
 */
using System;
using System.Collections.Generic;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Installer.Strings;

namespace BelriRo.Installer
{
    public static class IniErrorMessageUtil
    {
        public static string MakeMessage(
            ConfigurationControlBase.ParseIniFileError errcode, List<string> errorDetails, CommonUtil.Mode mode)
        {
            // Message pieces in display order; they are joined at the end.
            List<string> msgs = new List<string>();

            switch (errcode)
            {
                case ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidSectionDefinition:
                    msgs.Add(StringTable_Installer.Error_InvalidSection);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_InvalidSection + " ");
                    // errorDetails[0] names the offending section or key. With an empty list the
                    // message ends after the tip label. errorDetails must not be null, because
                    // Count is read.
                    if (errorDetails.Count > 0)
                        msgs.Add(errorDetails[0]);
                    break;

                case ConfigurationControlBase.ParseIniFileError.SyntaxErrorDuplicatedSection:
                    msgs.Add(StringTable_Installer.Error_DuplicateSection);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                        msgs.Add(errorDetails[0]);
                    break;

                case ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition:
                    msgs.Add(StringTable_Installer.Error_InvalidKey);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_InvalidKey + " ");
                    if (errorDetails.Count > 0)
                        msgs.Add(errorDetails[0]);
                    break;

                case ConfigurationControlBase.ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition:
                    msgs.Add(StringTable_Installer.Error_DuplicateKey);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_DuplicateKey + " ");
                    if (errorDetails.Count > 0)
                        msgs.Add(errorDetails[0]);
                    break;

                case ConfigurationControlBase.ParseIniFileError.FileNotFound:
                    // Proxy mode reports a different missing file from the normal mode.
                    msgs.Add((mode == CommonUtil.Mode.Proxy) ? StringTable_Installer.Error_ProxyFileNotFound : StringTable_Installer.Error_FileNotFound);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    // No detail is appended here; the tip stands on its own.
                    msgs.Add(StringTable_Installer.TipInfo_DefaultSetup);
                    break;

                case ConfigurationControlBase.ParseIniFileError.SameContentOfSection:
                    // Uses the duplicate-key headline together with the section tip, so
                    // errorDetails[0] is shown as a section.
                    msgs.Add(StringTable_Installer.Error_DuplicateKey);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                        msgs.Add(errorDetails[0]);
                    break;

                case ConfigurationControlBase.ParseIniFileError.MissingIndispensableKeyDefinition:
                    msgs.Add(StringTable_Installer.Error_InvalidKey);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_DuplicateSection + " ");

                    // Expects the section at index 0 and the key at index 1. For example, {"Etc",
                    // "x"} gives "...[Etc]\n<key tip> x". With only one detail, the key tip ends
                    // the message with nothing after it.
                    if (errorDetails.Count > 0)
                        msgs.Add("[" + errorDetails[0] + "]\n");
                    else
                        msgs.Add("\n");

                    msgs.Add(StringTable_Installer.TipInfo_InvalidKey + " ");

                    if (errorDetails.Count > 1)
                        msgs.Add(errorDetails[1]);
                    break;

                case ConfigurationControlBase.ParseIniFileError.RangeStartLargerValueThanRangeEnd:
                    msgs.Add(StringTable_Installer.Error_InvalidIPAddress);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_DuplicateSection + " ");
                    // The section and key names are fixed for this case, and errorDetails is not
                    // read.
                    msgs.Add("[DeviceTarget.IPRange]\n");
                    msgs.Add(StringTable_Installer.TipInfo_InvalidKey + " ");
                    msgs.Add("range.start\n");
                    msgs.Add(StringTable_Installer.TipInfo_InvalidKey + " ");
                    msgs.Add("range.end\n");
                    break;

                case ConfigurationControlBase.ParseIniFileError.SnmpV3WellKnownSimpleDesKeyError:
                    msgs.Add(StringTable_Installer.Error_InvalidKey);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    msgs.Add(StringTable_Installer.TipInfo_DuplicateSection + " ");
                    msgs.Add("[Etc]\n");
                    msgs.Add(StringTable_Installer.TipInfo_InvalidKey + " ");
                    msgs.Add("snmpv3.pri_key\n");
                    // An extra newline separates the key line from the DES explanation that
                    // follows.
                    msgs.Add(Environment.NewLine);
                    msgs.Add(StringTable_Installer.Error_SpecKeyDES);
                    break;

                case ConfigurationControlBase.ParseIniFileError.FileIoError:
                    msgs.Add(StringTable_Installer.Error_Internal);
                    msgs.Add(Environment.NewLine + Environment.NewLine);
                    // errcode is formatted by its enum name, which here is always FileIoError.
                    msgs.Add(string.Format("{0}: {1}", StringTable_Installer.TipInfo_ErrorCode, errcode));
                    break;
            }

            // An empty separator means that each piece supplies its own spacing.
            return string.Join(string.Empty, msgs);
        }
    }
}
