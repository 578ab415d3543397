/*
 * Shared static helpers for device handling: machine IDs built from an MD5 of serial and model,
 * wildcard model matching, and the merge of a refreshed device list into the main dictionary.
 * Hand-added devices live in the main dictionary as placeholders with Discovered false;
 * MakeNewDevice creates them, GetAddTypeFileData reads their values from a file, and
 * ChangeAddDeviceData lets a discovered device take over a matching placeholder.
 * ChangeMainListStatus drives that merge after each refresh. The rest maps UI languages to
 * cultures, names and status-string languages, and reads the install mode from the registry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using BelriRo.Data.OtherDeviceDefinitionData;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Message;
using BelriRo.Utils.CommonLib.Utility;
using BelriRo.Utils.Function.Refresh;
using Microsoft.Win32;

namespace BelriRo.Utils.APPLib.Ini
{
    /// <summary>
    /// Static helpers shared by the belriro and proxy sides: device IDs, matching of hand-added
    /// devices, language mapping and install mode.
    /// </summary>
    public static class CommonUtil
    {
        /// <summary>
        /// Length of SNMP string 1
        /// </summary>
        public const int SnmpStringLength1 = 1;

        /// <summary>
        /// Length of SNMP string 16
        /// </summary>
        public const int SnmpStringLength16 = 16;

        /// <summary>
        /// Length of SNMP string 32
        /// </summary>
        public const int SnmpStringLength32 = 32;

        /// <summary>
        /// Length of SNMP string 40
        /// </summary>
        public const int SnmpStringLength40 = 40;

        /// <summary>
        /// Length of SNMP string 255
        /// </summary>
        public const int SnmpStringLength255 = 255;

        /// <summary>
        /// Mail format
        /// </summary>
        public const string EmailCheckRegex = @"\A[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z0-9-]+\z";

        /// <summary>
        /// The common date format
        /// </summary>
        public const string CommonDateFormat = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// Gets or sets the err2 string language.
        /// </summary>
        /// <value>The err2 string language.</value>
        public static Err2Str.LanguageId Err2StrLang { get; set; } = Err2Str.LanguageId.English;

        /// <summary>
        /// Values returned by GetMode; AppInfo.GetMode turns them into display strings.
        /// </summary>
        public enum Mode
        {
            BelriRo = 0, // BelriRo mode
            Proxy = 1, // Proxy mode
        }

        /// <summary>
        /// Lower-cases both parts before hashing so case differences give the same ID; a null
        /// serial or model throws.
        /// </summary>
        public static string MakeMachineId(string serial, string model)
        {
            var input = serial.ToLowerInvariant() + model.ToLowerInvariant();
            var hex = SecurityUtils.GetMd5Hexa(input);
            // Splits the hex string GUID-style as 8-4-4-4-rest; for a 32-character hash the last
            // group has 12 characters. SnmpStringLength16 is used here only as the offset 16.
            return hex.Substring(0, 8) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4) + "-" + hex.Substring(SnmpStringLength16, 4) + "-" + hex.Substring(20);
        }

        /// <summary>
        /// Returns false when either name is null or empty. Without '?' or '*' this is a plain
        /// comparison, case-insensitive by default.
        /// </summary>
        public static bool CompareModelName(string deviceModel, string addModel, bool ignoreCase = true)
        {
            if (string.IsNullOrEmpty(deviceModel) || string.IsNullOrEmpty(addModel))
            {
                return false;
            }

            if (addModel.IndexOf("*", StringComparison.Ordinal) == -1 && addModel.IndexOf("?", StringComparison.Ordinal) == -1)
            {
                return string.Compare(deviceModel, addModel, ignoreCase) == 0;
            }

            // With only '?' wildcards each one stands for exactly one character, so names of a
            // different length are rejected before the regex runs.
            if (addModel.IndexOf("*", StringComparison.Ordinal) == -1 && addModel.IndexOf("?", StringComparison.Ordinal) != -1 && deviceModel.Length != addModel.Length)
            {
                return false;
            }

            // Escapes literal dots and turns each '?' and '*' into the regex '.', e.g. "MFC-?"
            // becomes "MFC-." and "HL-2.0" becomes "HL-2[.]0".
            var str = addModel.Replace(".", "[.]").Replace("?", ".").Replace("*", ".");
            return Regex.IsMatch(deviceModel, str, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }

        /// <summary>
        /// A fixed set of model names takes priority over markTech; otherwise "12" gives Ink, "2"
        /// gives Ads, and every other value, including null, gives Laser.
        /// </summary>
        public static ModelType ConvertModelType(string markTech, string modelName)
        {
            // Drops the vendor prefix so the list lookups below compare bare model names.
            if (modelName.IndexOf("Brother ", StringComparison.Ordinal) >= 0)
            {
                modelName = modelName.Replace("Brother ", string.Empty);
            }

            ModelType modelType;

            if (new List<string> { "HL-S7000DN series" }.Contains(modelName))
            {
                modelType = ModelType.Cobra;
            }
            else if (new List<string> { "ADS-1000W", "ADS-1100W", "ADS-1500W", "ADS-1600W" }.Contains(modelName))
            {
                modelType = ModelType.Cds;
            }
            else
            {
                switch (markTech)
                {
                    case "12":
                        modelType = ModelType.Ink;
                        break;
                    case "2":
                        modelType = ModelType.Ads;
                        break;
                    case "3":
                    case "4":
                    default:
                        modelType = ModelType.Laser;
                        break;
                }
            }

            return modelType;
        }

        /// <summary>
        /// Copies MonitorSelected from every hand-added placeholder that matches the discovered
        /// device, according to the placeholder's AddDeviceType, and logs each match.
        /// </summary>
        public static void ChangeAddDeviceData(MachineData discovered, Dictionary<string, MachineData> devlist)
        {
            // Iterates a snapshot because matching entries are removed from devlist inside the
            // loop; removing while enumerating the live Values would throw.
            foreach (var v in devlist.Values.Where(d => !d.Discovered).ToList())
            {
                bool matches;
                switch (v.AddDeviceType)
                {
                    case AddDeviceType.SerialNumber:
                        matches = discovered.Serial == v.Serial;
                        break;
                    case AddDeviceType.IpAddress:
                        matches = discovered.Ip == v.Ip;
                        break;
                    case AddDeviceType.MacAddress:
                        // The discovered MAC is normalized from '-' to ':', the form
                        // GetAddTypeFileData stores.
                        matches = discovered.MacAddress.Replace("-", ":") == v.MacAddress;
                        break;
                    case AddDeviceType.ModelName:
                        matches = CompareModelName(discovered.ModelName, v.AddModelName);
                        break;
                    case AddDeviceType.None:
                    default:
                        matches = false;
                        break;
                }

                if (!matches)
                {
                    continue;
                }

                discovered.MonitorSelected = v.MonitorSelected;

                // Placeholders by serial, IP or MAC are consumed by their first match; model-name
                // placeholders stay so later devices of the same model can still match.
                if (v.AddDeviceType != AddDeviceType.ModelName)
                {
                    devlist.Remove(v.MachineId);
                }

                ApplicationLogger.Inform(
                        LogCategory.AddDevice,
                        Enum.GetName(typeof(AddDeviceType), v.AddDeviceType)
                        + ": "
                        + discovered.ModelName
                        + ", "
                        + discovered.Ip
                        + ", "
                        + discovered.Serial
                        + ", "
                        + discovered.MacAddress
                        + ". Add monitored device");
            }
        }

        /// <summary>
        /// Builds a placeholder holding only the value for the chosen add type; AddDeviceType.None
        /// leaves every identifying field unset.
        /// </summary>
        public static MachineData MakeNewDevice(string value, AddDeviceType addType)
        {
            MachineData device = new MachineData();

            switch (addType)
            {
                case AddDeviceType.SerialNumber:
                    device.Serial = value;
                    device.AddDeviceType = AddDeviceType.SerialNumber;
                    break;
                case AddDeviceType.IpAddress:
                    device.Ip = value;
                    device.AddDeviceType = AddDeviceType.IpAddress;
                    device.CommunicationType = CommunicationType.Network;
                    break;
                case AddDeviceType.MacAddress:
                    device.MacAddress = value;
                    device.AddDeviceType = AddDeviceType.MacAddress;
                    break;
                case AddDeviceType.ModelName:
                    device.AddModelName = value;
                    device.AddDeviceType = AddDeviceType.ModelName;
                    break;
                case AddDeviceType.None:
                default:
                    break;
            }

            // Discovered false marks the entry as a placeholder for ChangeAddDeviceData and
            // ChangeMainListStatus; new entries start selected for monitoring.
            device.Discovered = false;
            device.MonitorSelected = true;
            device.AddDeviceDate = DateTime.Now;
            return device;
        }

        /// <summary>
        /// Merges one refresh result into the main dictionary, keyed by MachineId. Devices of the
        /// refreshed kind are first marked disconnected, then replaced by their freshly discovered
        /// objects.
        /// </summary>
        public static void ChangeMainListStatus(
            List<MachineData> listDiscovered, Dictionary<string, MachineData> mainListDevice, RefreshTarget target)
        {
            // Only entries of the refreshed communication type lose Connected; Both and any other
            // target clear it on every entry.
            switch (target)
            {
                case RefreshTarget.Usb:
                    mainListDevice.Values.ToList().ForEach(
                        x =>
                            {
                                if (x.CommunicationType == CommunicationType.Usb)
                                {
                                    x.Connected = false;
                                }
                            });
                    break;
                case RefreshTarget.Network:
                    mainListDevice.Values.ToList().ForEach(
                        x =>
                        {
                            if (x.CommunicationType == CommunicationType.Network)
                            {
                                x.Connected = false;
                            }
                        });
                    break;
                case RefreshTarget.Both:
                default:
                    mainListDevice.Values.ToList().ForEach(x => x.Connected = false);
                    break;
            }

            // Taken before the loop, so placeholders consumed during this call still admit new
            // devices with their IP.
            var addedIps = mainListDevice.Values.Where(x => !x.Discovered && x.AddDeviceType == AddDeviceType.IpAddress).Select(x => x.Ip).ToList();

            foreach (var value in listDiscovered)
            {
                if (mainListDevice.ContainsKey(value.MachineId))
                {
                    // The new object replaces the stored one, so the user's monitor choice and
                    // first-discovery date are carried over.
                    value.MonitorSelected = mainListDevice[value.MachineId].MonitorSelected;
                    value.InitialDiscoveryDate = mainListDevice[value.MachineId].InitialDiscoveryDate;
                    if (value.CommunicationType == CommunicationType.Usb)
                    {
                        // For USB devices the stored location and contact values are kept instead
                        // of the freshly read ones.
                        var stored = mainListDevice[value.MachineId];
                        value.Location = stored.Location;
                        value.LocationHex = stored.LocationHex;
                        value.Contact = stored.Contact;
                        value.ContactHex = stored.ContactHex;

                        mainListDevice[value.MachineId] = value;
                    }
                    else
                    {
                        mainListDevice[value.MachineId] = value;
                    }
                }
                else
                {
                    // Unknown devices are added only when their IP matches an IP-type placeholder;
                    // serial, MAC or model placeholders do not admit a new device here.
                    if (!addedIps.Contains(value.Ip))
                    {
                        continue;
                    }

                    mainListDevice.Add(value.MachineId, value);
                    // Called after the Add so the new entry is already in the dictionary when its
                    // placeholder is matched and removed.
                    ChangeAddDeviceData(value, mainListDevice);
                }
            }
        }

        /// <summary>
        /// Reads one value per line for the given add type and returns a flag that is true when any
        /// non-blank line was rejected, the distinct accepted values, and the read status. Serial
        /// and MAC values are upper-cased, MACs in the ':' form; IPs are normalized.
        /// </summary>
        public static Tuple<bool, List<string>, FileUtil.FileState> GetAddTypeFileData(string fileName, AddDeviceType addType)
        {
            var remove = false;
            var values = new List<string>();
            // FileRead has already dropped empty lines, but whitespace-only lines remain and are
            // skipped below after Trim.
            var ret = FileUtil.FileRead(fileName);
            if (ret.Item1 == FileUtil.FileState.NoError)
            {
                foreach (string line in ret.Item2)
                {
                    var data = line.Trim();
                    if (data == string.Empty)
                    {
                        continue;
                    }

                    switch (addType)
                    {
                        case AddDeviceType.None:
                            break;
                        case AddDeviceType.SerialNumber:
                            if (!IpUtil.SerialAndModel_ValidCheck(data))
                            {
                                continue;
                            }

                            // Serials are upper-cased, so differently cased copies collapse in the
                            // Distinct below.
                            values.Add(data.ToUpper());
                            break;
                        case AddDeviceType.ModelName:
                            if (!IpUtil.SerialAndModel_ValidCheck(data))
                            {
                                continue;
                            }

                            values.Add(data);
                            break;
                        case AddDeviceType.IpAddress:
                            if (!IpUtil.IPv4Address_ValidCheck(data))
                            {
                                continue;
                            }

                            // IPs are validated first and then passed through IpUtil's
                            // normalization before being stored.
                            values.Add(IpUtil.IPAddress_InvalidDataDelete(data));
                            break;
                        case AddDeviceType.MacAddress:
                            if (!IpUtil.MacAddress_ValidCheck(data))
                            {
                                continue;
                            }

                            values.Add(data.ToUpper().Replace("-", ":"));
                            break;
                    }
                }

                // Rejected lines make the accepted count smaller than the non-blank count, e.g. 3
                // lines with 1 invalid gives 2 != 3, so true. Duplicates are counted before
                // Distinct and do not set it; with None every non-blank line counts as rejected.
                if (values.Count != ret.Item2.Count(x => !string.IsNullOrEmpty(x.Trim())))
                {
                    remove = true;
                }
            }

            return new Tuple<bool, List<string>, FileUtil.FileState>(remove, values.Distinct().ToList(), ret.Item1);
        }

        /// <summary>
        /// Returns the culture for the UI language; English and any unlisted value fall to "en-US".
        /// Portuguese and Brazilian get distinct regional cultures.
        /// </summary>
        public static CultureInfo SetUiLanguage(UiLanguage language)
        {
            CultureInfo ci;
            switch (language)
            {
                case UiLanguage.Danish:
                    ci = CultureInfo.GetCultureInfo("da");
                    break;
                case UiLanguage.Dutch:
                    ci = CultureInfo.GetCultureInfo("nl");
                    break;
                case UiLanguage.Finnish:
                    ci = CultureInfo.GetCultureInfo("fi");
                    break;
                case UiLanguage.French:
                    ci = CultureInfo.GetCultureInfo("fr-FR");
                    break;
                case UiLanguage.Germany:
                    ci = CultureInfo.GetCultureInfo("de");
                    break;
                case UiLanguage.Italian:
                    ci = CultureInfo.GetCultureInfo("it");
                    break;
                case UiLanguage.Japanese:
                    ci = CultureInfo.GetCultureInfo("ja");
                    break;
                case UiLanguage.Portuguese:
                    ci = CultureInfo.GetCultureInfo("pt-PT");
                    break;
                case UiLanguage.Brazilian:
                    ci = CultureInfo.GetCultureInfo("pt-BR");
                    break;
                case UiLanguage.Russian:
                    ci = CultureInfo.GetCultureInfo("ru");
                    break;
                case UiLanguage.ChineseSimple:
                    ci = CultureInfo.GetCultureInfo("zh-Hans");
                    break;
                case UiLanguage.Spanish:
                    ci = CultureInfo.GetCultureInfo("es");
                    break;
                case UiLanguage.Swedish:
                    ci = CultureInfo.GetCultureInfo("sv");
                    break;
                case UiLanguage.Norwegian:
                    ci = CultureInfo.GetCultureInfo("nb");
                    break;
                default:
                    ci = CultureInfo.GetCultureInfo("en-US");
                    break;
            }

            return ci;
        }

        public static Err2Str.LanguageId UiLang2StatusLang(UiLanguage uiLang)
        {
            // Matches by enum member name, so Enum.Parse throws ArgumentException when LanguageId
            // has no member with the same name.
            return (Err2Str.LanguageId)Enum.Parse(typeof(Err2Str.LanguageId), uiLang.ToString());
        }

        /// <summary>
        /// Returns Proxy only when the install registry value reads exactly "BelriRo Proxy"; a
        /// missing key or value gives BelriRo.
        /// </summary>
        public static Mode GetMode()
        {
            var ret = Mode.BelriRo;

            try
            {
                var bit64 = Environment.Is64BitOperatingSystem;
                // On a 64-bit OS the 32-bit registry view is opened explicitly through
                // Wow6432Node.
                var key = Registry.LocalMachine.OpenSubKey(bit64 ? "SOFTWARE\\Wow6432Node\\Brother\\BelriRoTool" : "SOFTWARE\\Brother\\BelriRoTool");
                if (key == null)
                {
                    return ret;
                }

                // The key is closed right after reading; a value that is not a string makes this
                // cast throw.
                var mode = (string)key.GetValue("Product Mode");
                key.Close();
                if (!string.IsNullOrEmpty(mode) && mode == "BelriRo Proxy")
                {
                    ret = Mode.Proxy;
                }
            }
            catch (NullReferenceException)
            {
            }

            return ret;
        }

        /// <summary>
        /// Case-sensitive match on the same names ConvertUiLanguage2String produces, so the two
        /// round-trip; null or unknown text gives English.
        /// </summary>
        public static UiLanguage ConvertString2UiLanguage(string lang)
        {
            UiLanguage kind;

            switch (lang)
            {
                case "Danish":
                    kind = UiLanguage.Danish;
                    break;
                case "Dutch":
                    kind = UiLanguage.Dutch;
                    break;
                case "English":
                    kind = UiLanguage.English;
                    break;
                case "Finnish":
                    kind = UiLanguage.Finnish;
                    break;
                case "French":
                    kind = UiLanguage.French;
                    break;
                case "Germany":
                    kind = UiLanguage.Germany;
                    break;
                case "Italian":
                    kind = UiLanguage.Italian;
                    break;
                case "Japanese":
                    kind = UiLanguage.Japanese;
                    break;
                case "Norwegian":
                    kind = UiLanguage.Norwegian;
                    break;
                case "Portuguese":
                    kind = UiLanguage.Portuguese;
                    break;
                case "Brazilian":
                    kind = UiLanguage.Brazilian;
                    break;
                case "Russian":
                    kind = UiLanguage.Russian;
                    break;
                case "ChineseSimple":
                    kind = UiLanguage.ChineseSimple;
                    break;
                case "Spanish":
                    kind = UiLanguage.Spanish;
                    break;
                case "Swedish":
                    kind = UiLanguage.Swedish;
                    break;
                default:
                    kind = UiLanguage.English;
                    break;
            }

            return kind;
        }

        /// <summary>
        /// Inverse of ConvertString2UiLanguage; an undefined enum value gives "English".
        /// </summary>
        public static string ConvertUiLanguage2String(UiLanguage uiLang)
        {
            string kind;

            switch (uiLang)
            {
                case UiLanguage.Danish:
                    kind = "Danish";
                    break;
                case UiLanguage.Dutch:
                    kind = "Dutch";
                    break;
                case UiLanguage.English:
                    kind = "English";
                    break;
                case UiLanguage.Finnish:
                    kind = "Finnish";
                    break;
                case UiLanguage.French:
                    kind = "French";
                    break;
                case UiLanguage.Germany:
                    kind = "Germany";
                    break;
                case UiLanguage.Italian:
                    kind = "Italian";
                    break;
                case UiLanguage.Japanese:
                    kind = "Japanese";
                    break;
                case UiLanguage.Norwegian:
                    kind = "Norwegian";
                    break;
                case UiLanguage.Portuguese:
                    kind = "Portuguese";
                    break;
                case UiLanguage.Brazilian:
                    kind = "Brazilian";
                    break;
                case UiLanguage.Russian:
                    kind = "Russian";
                    break;
                case UiLanguage.ChineseSimple:
                    kind = "ChineseSimple";
                    break;
                case UiLanguage.Spanish:
                    kind = "Spanish";
                    break;
                case UiLanguage.Swedish:
                    kind = "Swedish";
                    break;
                default:
                    kind = "English";
                    break;
            }

            return kind;
        }

        public static bool ValidCheckAscii(string content)
        {
            // True only when every character is in 0x20-0x7F or is whitespace and there is at
            // least one character; an empty string returns false and null throws.
            return Regex.IsMatch(content, "^[\\x20-\\x7F\\s]+$");
        }
    }
}
