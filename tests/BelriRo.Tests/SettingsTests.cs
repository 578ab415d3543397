/*
 * Covers the settings file that ConfigurationControl writes and GetFileWithErrorCode reads back,
 * the parse errors that reader reports, the lock password hash, the device list file kept by
 * MachineBasicInfoManager, address-list checks and status-code text. Each test works in its own
 * temporary folder. Only the device list test moves AppInfo.UserFolder, and Dispose restores the
 * value captured when the class was constructed. The device list test uses the manager singleton,
 * whose list is shared with the other tests in the collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.APPLib.Message;
using BelriRo.Utils.CommonLib.Utility;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The settings file, the device list file and the helpers they rest on. Tests that move the
    /// user folder share one collection, so they never run at the same time.
    /// </summary>
    [Collection("UserFolder")]
    public class SettingsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "belriro-settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured as fields are initialised, before any test can move the folder.
        /// </summary>
        private readonly string _savedUserFolder = AppInfo.UserFolder;

        public SettingsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            AppInfo.UserFolder = _savedUserFolder;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void SettingsFile_KeepsEncryptedPasswordAndDeviceTargets()
        {
            var file = Path.Combine(_folder, "BelriRo.ini");
            var config = new ConfigurationControl();
            // CheckAndSet applies the setting's checks on the way in. The password is written only
            // in encrypted form and is decrypted when read back.
            config.SectionSmtpSettings.CheckAndSet(x => x.AuthPassword, "mail pass 1");
            config.SectionDeviceTarget.EnableUnicast = true;
            config.SectionDeviceTarget.CheckAndSet(x => x.UnicastAddresses, new List<string> { "127.0.0.2", "printer-a" });
            config.SectionDeviceTarget.CheckAndSet(x => x.BragentPort, 12000);
            var range = new ConfigurationTargetIpRange();
            range.CheckAndSet(x => x.Start, "127.0.0.10");
            range.CheckAndSet(x => x.End, "127.0.0.20");
            config.SectionDeviceTargetIpRanges.Add(range);
            // SetFile returns 0 when the file was written.
            Assert.Equal(0, config.SetFile(file));

            var text = File.ReadAllText(file);
            // The plain password must not appear anywhere in the file, while the ciphertext key
            // must.
            Assert.DoesNotContain("mail pass 1", text);
            Assert.Contains("smtp.auth.password.ciphertext=", text);

            var read = new ConfigurationControl();
            var result = read.GetFileWithErrorCode(file);
            Assert.Equal(ConfigurationControlBase.ParseIniFileError.Normal, result.Item1);
            Assert.Equal("mail pass 1", read.SectionSmtpSettings.AuthPassword);
            Assert.True(read.SectionDeviceTarget.EnableUnicast);
            Assert.Equal(new[] { "127.0.0.2", "printer-a" }, read.SectionDeviceTarget.UnicastAddresses);
            Assert.Equal(12000, read.SectionDeviceTarget.BragentPort);
            // Ranges are joined as start-end pairs so that their count, order and values are
            // checked in one comparison.
            Assert.Equal("127.0.0.10-127.0.0.20", string.Join(",", read.SectionDeviceTargetIpRanges.Select(x => x.Start + "-" + x.End)));
        }

        [Fact]
        public void SettingsFile_SaveKeepsListElementsSplitByAnotherSection()
        {
            var file = Path.Combine(_folder, "BelriRo.ini");
            // The IPRange section appears twice, split by a [DeviceTarget] section. After a read
            // and a save, both elements must still be there in file order.
            File.WriteAllText(file, "[DeviceTarget.IPRange]\nrange.start=127.0.0.1\nrange.end=127.0.0.2\n[DeviceTarget]\nsnmp_timeout=3\n[DeviceTarget.IPRange]\nrange.start=127.0.0.5\nrange.end=127.0.0.6\n");
            var config = new ConfigurationControl();
            Assert.Equal(ConfigurationControlBase.ParseIniFileError.Normal, config.GetFileWithErrorCode(file).Item1);
            Assert.Equal(0, config.SetFile(file));

            var read = new ConfigurationControl();
            Assert.Equal(ConfigurationControlBase.ParseIniFileError.Normal, read.GetFileWithErrorCode(file).Item1);
            Assert.Equal("127.0.0.1-127.0.0.2,127.0.0.5-127.0.0.6", string.Join(",", read.SectionDeviceTargetIpRanges.Select(x => x.Start + "-" + x.End)));
        }

        /// <summary>
        /// The cases are an unknown section, a repeated key, a range whose start is above its end,
        /// a ciphertext value the reader rejects, and a 32-character DES key containing letters
        /// that are not hex digits.
        /// </summary>
        [Theory]
        [InlineData("[Unknown]\n", ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidSectionDefinition)]
        [InlineData("[DeviceTarget]\nsnmp_timeout=3\nsnmp_timeout=4\n", ConfigurationControlBase.ParseIniFileError.SyntaxErrorDuplicatedKeyDefinition)]
        [InlineData("[DeviceTarget.IPRange]\nrange.start=127.0.0.9\nrange.end=127.0.0.1\n", ConfigurationControlBase.ParseIniFileError.RangeStartLargerValueThanRangeEnd)]
        [InlineData("[SMTPSettings]\nsmtp.auth.password.ciphertext=bm90IGVuY3J5cHRlZA==\n", ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition)]
        [InlineData("[Etc]\nsnmpv3.enable=yes\nsnmpv3.keytype=binary_key\nsnmpv3.pri_protocol=des\nsnmpv3.pri_key=0123456789abcdefghijklmnopqrstuv\n", ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition)]
        public void SettingsFile_FaultIsReported(string content, ConfigurationControlBase.ParseIniFileError expected)
        {
            var file = Path.Combine(_folder, "bad.ini");
            File.WriteAllText(file, content);

            // Only the error code is compared; Item2 is not checked.
            Assert.Equal(expected, new ConfigurationControl().GetFileWithErrorCode(file).Item1);
        }

        [Fact]
        public void ProxySettingsFile_NonHexDesKeyIsReported()
        {
            var file = Path.Combine(_folder, "bad.ini");
            File.WriteAllText(file, "[Etc]\nsnmpv3.enable=yes\nsnmpv3.keytype=binary_key\nsnmpv3.pri_protocol=des\nsnmpv3.pri_key=-123456789abcdef0123456789abcdef\n");

            // The proxy settings class reads the file on its own, so the hex rule is checked there
            // too, with a leading '-' as the only non-hex character.
            Assert.Equal(ConfigurationControlBase.ParseIniFileError.SyntaxErrorInvalidKeyDefinition, new ConfigurationControlProxy().GetFileWithErrorCode(file).Item1);
        }

        [Fact]
        public void LockPassword_IsStoredAsHashAndChecked()
        {
            var etc = new ConfigurationSectionEtc();
            // Given the plain password, the hash field stores a hash in its place.
            etc.CheckAndSet(x => x.LockPasswordHash, "open sesame");

            Assert.NotEqual("open sesame", etc.LockPasswordHash);
            Assert.True(PasswordHash.Verify("open sesame", etc.LockPasswordHash));
            // Changing the case of one letter fails the check, so verification is case-sensitive.
            Assert.False(PasswordHash.Verify("open sesamE", etc.LockPasswordHash));
        }

        [Fact]
        public void EnumSetting_IsSetByMemberWhoseFileTextDiffers()
        {
            var etc = new ConfigurationSectionEtc();

            // The value is passed as the enum member, not as its file text binary_key. A return of
            // 0 means it was accepted.
            Assert.Equal(0, etc.CheckAndSet(x => x.Snmpv3Keytype, ConfigurationSectionEtc.Snmpv3KeyType.BinaryKey));
            Assert.Equal(ConfigurationSectionEtc.Snmpv3KeyType.BinaryKey, etc.Snmpv3Keytype);
        }

        [Fact]
        public void DeviceList_LoadsBackTheSavedDevices()
        {
            // Set before Save so the list file is written in the temporary folder.
            AppInfo.UserFolder = _folder;
            var manager = MachineBasicInfoManager.Instance;
            manager.AddOrUpdate(new MachineData { Serial = "E00001", ModelName = "Laser-1", Ip = "127.0.0.5", Connected = true });
            manager.AddOrUpdate(new MachineData { Serial = "E00002", ModelName = "Laser-2", Ip = "127.0.0.6" });
            manager.Save("MachineBasicInfoManager.data");
            // Loading a missing file leaves an empty list, so the next Load is shown to read the
            // file and not what was in memory.
            manager.Load("NoSuchFile.data");
            Assert.Empty(manager.GetAll());

            manager.Load("MachineBasicInfoManager.data");

            // Connected survives the round trip: True as set for the first device, and the default
            // False for the second.
            Assert.Equal(new[] { "E00001/127.0.0.5/True", "E00002/127.0.0.6/False" },
                manager.GetAll().Select(x => x.Serial + "/" + x.Ip + "/" + x.Connected));
        }

        [Fact]
        public void AddressList_ExpandsRangesAndRejectsBadEntries()
        {
            var result = IpUtil.CheckIpv4AddressList(new List<string> { "127.0.0.1-127.0.0.3", "127.000.0.2", "printer-a", "127.0.0.9-127.0.0.8", "0.0.0.0" }, true);

            Assert.False(result.Item1);
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3", "printer-a" }, result.Item2);
            // A range string is not a valid node name, which is how ranges are told apart from
            // host names.
            Assert.False(IpUtil.NodeName_ValidCheck("127.0.0.1-127.0.0.3"));
        }

        [Fact]
        public void StatusCode_BecomesText()
        {
            // Codes are looked up together with the model type. A code that is not numeric gives
            // false in Item1.
            Assert.Equal(Tuple.Create(true, "Ink Low"), Err2Str.GetStatusString("10006", Err2Str.LanguageId.Japanese, ModelType.Ink, null));
            Assert.Equal(Tuple.Create(true, "Paper Jam"), Err2Str.GetStatusString("42105", Err2Str.LanguageId.English, ModelType.Laser, null));
            Assert.False(Err2Str.GetStatusString("abc", Err2Str.LanguageId.English, ModelType.Laser, null).Item1);
        }
    }
}
