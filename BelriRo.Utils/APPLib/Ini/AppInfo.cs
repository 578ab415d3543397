/*
 * Reads product name, version strings and install folder from one machine-wide registry key,
 * substituting fixed defaults when a value is absent or unreadable. It also derives the
 * executable-relative user and device-definition folders, reports the install mode by asking
 * CommonUtil, deletes the key tree, and checks whether the OS supports AppUserModelId. No call
 * order is required; every member is static and independent.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace BelriRo.Utils.APPLib.Ini
{
    // Gets application version, product name, installation folder and product mode (BelriRo/Proxy).
    // These data are written by MSI installation process.
    public static class AppInfo
    {
        /// <summary>
        /// Full path with hive prefix, the form Registry.GetValue expects; RegistrySubKeyName names
        /// the same key relative to LocalMachine for DeleteSubKeyTree.
        /// </summary>
        private const string RegistryKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Brother\BelriRoTool";
        private const string RegistrySubKeyName = @"SOFTWARE\Brother\BelriRoTool";

        // User folder
        public static string UserFolderName { get; set; } = @"\user";

        public static string UserFolder { get; set; } = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + UserFolderName;

        private static string OtherDeviceDefinitionDataFolderName { get; } = @"\dev";

        public static string OtherDeviceDefinitionDataFolder { get; set; } = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + OtherDeviceDefinitionDataFolderName;

        public static string GetProductName()
        {
            string ret = null;

            try
            {
                // Registry.GetValue returns null when the key is missing and the supplied default
                // when only the value is missing; both end up at the fallback below.
                ret = (string)Registry.GetValue(RegistryKeyName, "Product Name", string.Empty);
            }
            catch (Exception)
            {
            }

            // Covers a missing key, a missing or empty value, and a swallowed exception such as a
            // failed cast of a non-string value.
            if (string.IsNullOrEmpty(ret))
            {
                ret = "BelriRo Tool"; // For backward compatibility.
            }

            return ret;
        }

        public static string GetProductVersion()
        {
            string ret = null;

            try
            {
                ret = (string)Registry.GetValue(RegistryKeyName, "Product Version", string.Empty);
            }
            catch (Exception)
            {
            }

            if (string.IsNullOrEmpty(ret))
            {
                ret = "1.0.0.0";
            }

            return ret;
        }

        public static string GetDisplayVersion()
        {
            string ret = null;

            try
            {
                ret = (string)Registry.GetValue(RegistryKeyName, "Display Version", string.Empty);
            }
            catch (Exception)
            {
            }

            if (string.IsNullOrEmpty(ret))
            {
                ret = "Contoso BelriRo Tool Version 1.00.0000"; // For backward compatibility.
            }

            return ret;
        }

        public static string GetInstallationFolder()
        {
            try
            {
                // Unlike the other getters there is no fallback, so callers must handle null for a
                // missing key or value.
                return (string)Registry.GetValue(RegistryKeyName, "Installation Folder", null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetMode()
        {
            // Any non-Proxy result, including the default when the registry cannot be read, is
            // reported as "BelriRo".
            if (CommonUtil.GetMode() != CommonUtil.Mode.Proxy)
            {
                return "BelriRo";
            }

            return "Proxy";
        }

        public static void Delete()
        {
            // Removes the whole key with its subkeys; DeleteSubKeyTree throws if the key does not
            // exist or access is denied, and nothing here catches that.
            Registry.LocalMachine.DeleteSubKeyTree(RegistrySubKeyName);
        }

        public static bool IsAppUserModelIdAvailable()
        {
            // Windows Vista = NT 6.0 is not support AppUserModelId.
            Version osVer = Environment.OSVersion.Version;
            // AppUserModelId needs NT 6.1 or later. Elsewhere (Mono on Linux) the version is the
            // kernel's and shell32 is absent.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && (osVer.Major > 6 || (osVer.Major == 6 && osVer.Minor >= 1));
        }

    }
}
