/*
 * Holds an email profile for editing and keeps the name it had earlier in OldProfileName. Both the
 * old and the current name are turned into lowercase MD5 hex strings, so callers can compare the
 * old save name with the one the profile would get now.
 */
using System;
using System.Windows.Forms;
using BelriRo.Utils.APPLib.Ini;

using BelriRo.Utils.CommonLib.Utility;

namespace BelriRo.Gui
{
    [Serializable]
    public class DeviceStatusEmailProfileGui
    {
        public ConfigurationDeviceStatusEmailProfile ConfigProfile;
        public string OldProfileName { get; private set; }

        /// <summary>
        /// Until this runs after a rename, OldProfileSaveName still hashes the earlier name.
        /// </summary>
        public void SetOldProfileName()
        {
            OldProfileName = ConfigProfile.Name;
        }

        public string OldProfileSaveName
        {
            get
            {
                return SecurityUtils.GetMd5Hexa(OldProfileName).ToLower();
            }
        }

        public string ProfileSaveName
        {
            get
            {
                return SecurityUtils.GetMd5Hexa(ConfigProfile.Name).ToLower();
            }
        }

        public DeviceStatusEmailProfileGui(ConfigurationDeviceStatusEmailProfile profile)
        {
            ConfigProfile = profile;
            OldProfileName = profile.Name;
        }

        /// <summary>
        /// OldProfileName stays null here until SetOldProfileName is called.
        /// </summary>
        public DeviceStatusEmailProfileGui()
        {
            ConfigProfile = new ConfigurationDeviceStatusEmailProfile();
        }
    }
}
