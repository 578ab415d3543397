/*
 * Turns an INI parse error code and its detail strings into one user-facing message made from
 * localized string-table texts. MakeMessage collects the pieces in a list and joins them with no
 * separator, so every line break and trailing space in the result comes from the pieces
 * themselves. Most cases follow one shape: a headline error, a blank line, a tip label, then the
 * first detail. A few cases write fixed section and key names instead, and an error code with no
 * case yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ConfigurationError = BelriRo.Utils.APPLib.Ini.ConfigurationControlBase.ParseIniFileError;

namespace BelriRo.Service
{
    public static class IniErrorMessageUtil
    {
        /// <summary>
        /// errorDetails is read only by position. Index 0 names the offending section or key, and
        /// index 1 is read only for a missing required key. The cases that read Count need a
        /// non-null list, while the file-not-found, range, SNMP key and file I/O cases never touch
        /// it. mode changes only the file-not-found headline.
        /// </summary>
        public static string MakeMessage(ConfigurationError errcode, List<string> errorDetails, BelriRo.Utils.APPLib.Ini.CommonUtil.Mode mode)
        {
            List<String> messages = new List<string>();

            switch (errcode)
            {
                #region [CONF_ERR_INVALID_SECTION]
                case ConfigurationError.SyntaxErrorInvalidSectionDefinition:
                    messages.Add(Strings.StringTable_Service.Error_InvalidSection);
                    // Two Environment.NewLine values leave one blank line between the headline and
                    // the tip, and most cases below repeat this.
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_InvalidSection + " ");
                    // With no details the message ends in the tip label and its trailing space.
                    if (errorDetails.Count > 0)
                    {
                        messages.Add(errorDetails[0]);
                    }
                    break;
                #endregion

                #region[CONF_ERR_DUPLICATE_SECTION]
                case ConfigurationError.SyntaxErrorDuplicatedSection:
                    messages.Add(Strings.StringTable_Service.Error_DuplicateSection);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        messages.Add(errorDetails[0]);
                    }
                    break;
                #endregion

                #region [CONF_ERR_INVALID_KEY]
                case ConfigurationError.SyntaxErrorInvalidKeyDefinition:
                    messages.Add(Strings.StringTable_Service.Error_InvalidKey);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_InvalidKey + " ");
                    if (errorDetails.Count > 0)
                    {
                        messages.Add(errorDetails[0]);
                    }
                    break;
                #endregion

                #region[CONF_ERR_DUPLICATE_KEY1]
                case ConfigurationError.SyntaxErrorDuplicatedKeyDefinition:
                    messages.Add(Strings.StringTable_Service.Error_DuplicateKey);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DuplicateKey + " ");
                    if (errorDetails.Count > 0)
                    {
                        messages.Add(errorDetails[0]);
                    }
                    break;
                #endregion

                #region [CONF_ERR_FILE_NOT_FOUND]
                case ConfigurationError.FileNotFound:
                    messages.Add(mode == BelriRo.Utils.APPLib.Ini.CommonUtil.Mode.Proxy ? Strings.StringTable_Service.Error_ProxyFileNotFound : Strings.StringTable_Service.Error_FileNotFound);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DefaultSetup);
                    break;
                #endregion

                #region [CONF_ERR_DUPLICATE_KEY2]
                // Content repeated across sections is reported with the duplicate-key headline but
                // the section tip label, followed by the first detail.
                case ConfigurationError.SameContentOfSection:
                    messages.Add(Strings.StringTable_Service.Error_DuplicateKey);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        messages.Add(errorDetails[0]);
                    }
                    break;
                #endregion

                #region [CONF_ERR_KEY_NOT_VALID]
                // This case takes two details: details[0] as a bracketed section name and
                // details[1] as the key. For example, {"Etc", "foo"} gives the section tip with
                // "[Etc]" on its own line, then the key tip with "foo". A missing first detail
                // still emits a newline, so the key tip starts on a new line.
                case ConfigurationError.MissingIndispensableKeyDefinition:
                    messages.Add(Strings.StringTable_Service.Error_InvalidKey);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DuplicateSection + " ");
                    if (errorDetails.Count > 0)
                    {
                        messages.Add("[" + errorDetails[0] + "]\n");
                    }
                    else
                    {
                        messages.Add("\n");
                    }

                    messages.Add(Strings.StringTable_Service.TipInfo_InvalidKey + " ");
                    if (errorDetails.Count > 1)
                    {
                        messages.Add(errorDetails[1]);
                    }
                    break;
                #endregion

                #region [CONF_ERR_IPADDR_NOT_VALID]
                // A range start above its end is reported with fixed names rather than details,
                // listing both range.start and range.end under the key tip label.
                case ConfigurationError.RangeStartLargerValueThanRangeEnd:
                    messages.Add(Strings.StringTable_Service.Error_InvalidIPAddress);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DuplicateSection + " ");
                    messages.Add("[DeviceTarget.IPRange]\n");
                    messages.Add(Strings.StringTable_Service.TipInfo_InvalidKey + " ");
                    messages.Add("range.start\n");
                    messages.Add(Strings.StringTable_Service.TipInfo_InvalidKey + " ");
                    messages.Add("range.end\n");
                    break;
                #endregion

                #region [CONF_ERR_AES_KEY_ERROR]
                // Names the Etc section and the snmpv3.pri_key key literally, then adds a line
                // break and the DES key specification text.
                case ConfigurationError.SnmpV3WellKnownSimpleDesKeyError:
                    messages.Add(Strings.StringTable_Service.Error_InvalidKey);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.TipInfo_DuplicateSection + " ");
                    messages.Add("[Etc]\n");
                    messages.Add(Strings.StringTable_Service.TipInfo_InvalidKey + " ");
                    messages.Add("snmpv3.pri_key\n");
                    messages.Add(Environment.NewLine);
                    messages.Add(Strings.StringTable_Service.Error_SpecKeyDES);
                    break;
                #endregion

                #region [CONF_ERR_INTERNAL]
                case ConfigurationError.FileIoError:
                    messages.Add(Strings.StringTable_Service.Error_Internal);
                    messages.Add(Environment.NewLine + Environment.NewLine);
                    // The composite format renders errcode by its enum member name, so the line
                    // reads as the tip label, a colon and "FileIoError".
                    messages.Add(String.Format("{0}: {1}", Strings.StringTable_Service.TipInfo_ErrorCode, errcode));
                    break;

                    #endregion
            }
            // Joining an empty list gives an empty string, which is what unlisted error codes
            // return.
            return string.Join(string.Empty, messages);
        }
    }
}
