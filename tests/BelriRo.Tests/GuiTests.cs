/*
 * Drives the settings window and the main window through their real controls, message boxes and
 * private fields, on a new STA thread for each test. Each test instance makes its own temp folder
 * and sets it as AppInfo.UserFolder, and Dispose restores the folder afterwards; the UserFolder
 * collection keeps xUnit from running these tests at the same time as others in that collection,
 * which would swap the static folder under them. OpenSettings writes a settings file, loads it the
 * way the main window does and shows the form. AnswerDialogs clicks through the message boxes an
 * action raises, and Close hides a form before disposing it. Some tests set static state, such as
 * Form_Configuration.Config or the saved device list, before they open the page that reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelriRo.Gui;
using BelriRo.Gui.ConfigurationPanels;
using BelriRo.Gui.Forms;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.Controller;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The settings window driven through its own buttons and pages. Needs a display (Xvfb).
    /// </summary>
    [Collection("UserFolder")]
    public class GuiTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so every test starts with its own empty user
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "belriro-gui-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction so that Dispose can put the shared static back for other test
        /// classes.
        /// </summary>
        private readonly string _savedUserFolder = AppInfo.UserFolder;

        public GuiTests()
        {
            Directory.CreateDirectory(_folder);
            AppInfo.UserFolder = _folder;
        }

        public void Dispose()
        {
            AppInfo.UserFolder = _savedUserFolder;
            // Deleted recursively, together with the settings file and any profile data the test
            // wrote.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Apply_WritesTheSettingsFileThatIsReadBack()
        {
            OnUiThread(() =>
            {
                var form = OpenSettings();
                // Port 2525 is typed in before Apply; the read-back below expects this port in the
                // SMTP section.
                Find<TextBox>(form, "textBox_SMTPPort").Text = "2525";

                // The service cannot be told here (no service control manager), so Apply reports
                // that in an error box after saving.
                AnswerDialogs(() => Find<Button>(form, "button_Apply").PerformClick());

                // A fresh ConfigurationControl reads the file from disk, so the checks test what
                // Apply saved and not what the form holds in memory.
                var read = new ConfigurationControl();
                Assert.Equal(ConfigurationControlBase.ParseIniFileError.Normal, read.GetFileWithErrorCode().Item1);
                Assert.Equal(2525, read.SectionSmtpSettings.ServerPort);
                // The server name comes from SettingsFile unchanged, which shows that Apply kept
                // the fields the test did not touch.
                Assert.Equal("127.0.0.1", read.SectionSmtpSettings.ServerName);
                Close(form);
            });
        }

        [Fact]
        public void DeviceLogFormat_FirstChoiceIsSavedAsXmlAndShownAgain()
        {
            OnUiThread(() =>
            {
                var form = OpenSettings();
                // ToolStripButton is not a Control, so Controls.Find cannot reach it and the
                // private field is read instead.
                Field<ToolStripButton>(form, "toolStripButton_DeviceLog").PerformClick();
                Find<ComboBox>(form, "comboBox_LogFormat").SelectedIndex = 0;
                AnswerDialogs(() => Find<Button>(form, "button_Apply").PerformClick());
                Close(form);

                // Choice 0 must be saved as logformat=XML; a form reopened on freshly loaded
                // settings must then select index 0 again.
                Assert.Contains("logformat=XML", File.ReadAllLines(Path.Combine(_folder, "BelriRo.ini")));
                var reopened = new Form_Configuration(Form_Main.LoadSettings(CommonUtil.Mode.BelriRo, out _));
                reopened.Show();
                // DoEvents lets the shown form handle its pending messages before the combo box is
                // read.
                Application.DoEvents();
                Assert.Equal(0, Find<ComboBox>(reopened, "comboBox_LogFormat").SelectedIndex);
                Close(reopened);
            });
        }

        [Fact]
        public void InvalidPort_KeepsTheMailServerPageOpen()
        {
            OnUiThread(() =>
            {
                var form = OpenSettings();
                var mailPage = Field<ToolStripButton>(form, "toolStripButton_SMTPServerSetting");
                mailPage.PerformClick();
                // 70000 is outside the range of TCP port numbers; switching pages must raise
                // exactly one message box and leave the mail page checked.
                Find<TextBox>(form, "textBox_SMTPPort").Text = "70000";

                var shown = AnswerDialogs(() => Field<ToolStripButton>(form, "toolStripButton_Other").PerformClick());

                Assert.Single(shown);
                Assert.True(mailPage.Checked);
                Assert.False(Field<ToolStripButton>(form, "toolStripButton_Other").Checked);
                Close(form);
            });
        }

        [Fact]
        public void Search_ForANodeName_LeavesOnlyThatPrinter()
        {
            // Three network devices, serials E00000001 to E00000003 and names printer-1 to
            // printer-3, are saved before the form opens so the target page lists them.
            Controller.UpdateSaveDeviceInfosScenario(new[] { "1", "2", "3" }.Select(n => new MachineData
            {
                Serial = "E0000000" + n, NodeName = "printer-" + n, Ip = "127.0.0." + n,
                CommunicationType = CommunicationType.Network, Discovered = true, Connected = true,
            }).ToList());
            OnUiThread(() =>
            {
                var form = OpenSettings();
                var page = Field<UserControlTargetDevices>(form, "userControlTargetDevices1");
                var search = Find<TextBox>(page, "textBox_Search");
                search.Text = "printer-3";
                Find<Button>(page, "button_Search").PerformClick();
                // The search runs on a worker and enables the box again when it is done.
                for (var i = 0; i < 500 && !search.Enabled; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                var rows = Find<ListView>(page, "listView_Device").Items.Cast<ListViewItem>().ToList();
                // Only the row whose node-name column reads printer-3 may be left.
                Assert.Equal("printer-3", Assert.Single(rows).SubItems[(int)DeviceListIndex.Nodename].Text);
                Close(form);
            });
        }

        [Fact]
        public void MonitoredOnlyList_SwitchingTheLastRowOff_DropsThatRow()
        {
            Controller.UpdateSaveDeviceInfosScenario(new[] { "1", "2", "3" }.Select(n => new MachineData
            {
                Serial = "E0000000" + n, NodeName = "printer-" + n, Ip = "127.0.0." + n,
                CommunicationType = CommunicationType.Network, Discovered = true, Connected = true, MonitorSelected = true,
            }).ToList());
            OnUiThread(() =>
            {
                var form = OpenSettings();
                var page = Field<UserControlTargetDevices>(form, "userControlTargetDevices1");
                // Filter index 1 is the monitored-only view; all three devices have
                // MonitorSelected set, so all three rows show before the switch.
                Find<ComboBox>(page, "comboBox_Filtering").SelectedIndex = 1;
                var list = Find<ListView>(page, "listView_Device");
                var last = list.Items[2];
                last.Selected = true;
                // The monitoring buttons follow the selection on a timer.
                var off = Find<Button>(page, "MonitoringOff_Button");
                // Waits up to 100 × 10 ms; the click below is made either way, and a disabled
                // button ignores it, so the count check then fails.
                for (var i = 0; i < 100 && !off.Enabled; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                off.PerformClick();

                Assert.Equal(2, list.Items.Count);
                // The row's Tag holds the key into Form_Configuration.MachineList, so the device
                // that was switched off is looked up there.
                Assert.False(Form_Configuration.MachineList[last.Tag.ToString()].MonitorSelected);
                Close(form);
            });
        }

        [Fact]
        public void Notification_RenamedProfileKeepsItsDataBesideANewProfileOfItsOldName()
        {
            var profile = new ConfigurationDeviceStatusEmailProfile();
            profile.CheckAndSet(x => x.Name, "Office");
            Form_Configuration.Config = SettingsFile();
            // The profile is added to the static Config before the notification page is built, so
            // that page finds it.
            Form_Configuration.Config.SectionDeviceStatusEmailProfile.Add(profile);
            OnUiThread(() =>
            {
                using (var page = new UserControlNotification())
                {
                    // As Edit and Add leave them: Office renamed to Floor 2, a new profile named Office.
                    var profiles = Field<List<DeviceStatusEmailProfileGui>>(page, "_profilesGui");
                    var renamed = profiles[0];
                    // A data file is written under the profile's save name before the rename, to
                    // see which profile keeps it afterwards.
                    File.WriteAllText(AppInfo.UserFolder + @"\profile." + renamed.ProfileSaveName + ".data", "sent");
                    renamed.ConfigProfile.CheckAndSet(x => x.Name, "Floor 2");
                    var added = new DeviceStatusEmailProfileGui();
                    added.ConfigProfile.CheckAndSet(x => x.Name, "Office");
                    profiles.Add(added);

                    // After this, the data file must still sit under the renamed profile's save
                    // name, and the new profile with the old name must not have one.
                    page.RenameProfileFiles();

                    Assert.Equal("sent", File.ReadAllText(AppInfo.UserFolder + @"\profile." + renamed.ProfileSaveName + ".data"));
                    Assert.False(File.Exists(AppInfo.UserFolder + @"\profile." + added.ProfileSaveName + ".data"));
                }
            });
        }

        [Fact]
        public void Summary_ListsMiscErrorsByTheirOwnSwitch()
        {
            // Hardware errors are switched off and misc errors on, so misc errors may appear in
            // the summary only through their own switch.
            var profile = new ConfigurationDeviceStatusEmailProfile { StatusHardwareErrors = false, StatusMiscErrors = true };
            Form_Configuration.Config = SettingsFile();
            Form_Configuration.Config.SectionDeviceStatusEmailProfile.Add(profile);
            OnUiThread(() =>
            {
                using (var page = new UserControlSummary())
                {
                    // The summary is filled from Form_Configuration.Config; the lines of the first
                    // notify-item box are then checked.
                    page.SetSummaryItems();

                    var items = Field<TextBox>(page, "textBox_Summary_NotifyItem1").Lines;
                    Assert.Contains("Miscellaneous errors", items);
                    Assert.DoesNotContain("Hardware and mechanical errors", items);
                }
            });
        }

        [Fact]
        public void LockedSettings_RefuseAWrongPassword_OpenWithTheRightOne()
        {
            var config = SettingsFile();
            // The first queued password differs from this one only in the case of its last letter,
            // and exactly one refusal is expected, so the check must tell case apart.
            config.SectionEtc.CheckAndSet(x => x.LockPasswordHash, "open sesame");
            Assert.Equal(0, config.SetFile());
            var passwords = new Queue<string>(new[] { "open sesamE", "open sesame" });
            var refused = new List<string>();
            Form_Configuration opened = null;

            // The main window as Program starts it; a timer types the passwords into the dialog
            // it opens, answers the message boxes and closes all once the settings window shows.
            OnUiThread(() =>
            {
                using (var main = new Form_Main())
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Only visible forms count, so a closed form still listed in OpenForms
                        // does not steer the timer.
                        var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                        var box = forms.OfType<Form_Message_Error>().FirstOrDefault();
                        var dialog = forms.OfType<Form_LockPassword>().FirstOrDefault();
                        opened = forms.OfType<Form_Configuration>().FirstOrDefault();
                        // Each error box is answered first and its label text counted as one
                        // refusal.
                        if (box != null)
                        {
                            refused.Add(box.Controls["label_StopMoniter"].Text);
                            box.DialogResult = DialogResult.OK;
                        }
                        else if (dialog != null && passwords.Count > 0)
                        {
                            var password = passwords.Dequeue();
                            // BeginInvoke defers the typing and the OK click until after this tick
                            // handler has returned.
                            dialog.BeginInvoke((Action)(() =>
                            {
                                Find<TextBox>(dialog, "textBox_Password").Text = password;
                                Find<Button>(dialog, "button_OK").PerformClick();
                            }));
                        }
                        else if (opened != null || (dialog == null && passwords.Count < 2))
                        {
                            // Reached once the settings window is shown, or once no dialog is open
                            // after at least one password was used; stopping the timer first keeps
                            // later ticks off forms being closed.
                            timer.Stop();
                            opened?.Hide();
                            opened?.Dispose();
                            main.Close();
                        }
                    };
                    timer.Start();
                    // Application.Run gives the timer a message loop to tick on and returns when
                    // the main window closes.
                    Application.Run(main);
                }
            });

            // One refusal for the wrong password, both passwords used up, and the settings window
            // reached.
            Assert.Single(refused);
            Assert.Empty(passwords);
            Assert.NotNull(opened);
        }

        /// <summary>
        /// A settings file that searches nothing on its own (no broadcast, no USB).
        /// </summary>
        private static ConfigurationControl SettingsFile()
        {
            // Only the SMTP server name is set; every other setting keeps the class's defaults.
            var config = new ConfigurationControl();
            config.SectionSmtpSettings.CheckAndSet(x => x.ServerName, "127.0.0.1");
            config.SectionDeviceTarget.EnableBroadcast = false;
            config.SectionDeviceTarget.EnableUsb = false;
            return config;
        }

        /// <summary>
        /// Writes a settings file that searches nothing on its own (no broadcast, no USB), reads
        /// it as the main window does and shows the settings window with it.
        /// </summary>
        private static Form_Configuration OpenSettings()
        {
            // SetFile writes into AppInfo.UserFolder, which the test class has pointed at its own
            // temp folder, and returns 0 on success.
            Assert.Equal(0, SettingsFile().SetFile());

            var loaded = Form_Main.LoadSettings(CommonUtil.Mode.BelriRo, out var message);
            // LoadSettings reports problems through message, so null means the load raised none.
            Assert.Null(message);
            var form = new Form_Configuration(loaded);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void Close(Form form)
        {
            // Hidden first: closing a shown settings window ends the whole application.
            form.Hide();
            form.Dispose();
        }

        /// <summary>
        /// Runs action and answers every message box it opens (Yes or OK); returns their texts.
        /// </summary>
        private static List<string> AnswerDialogs(Action action)
        {
            var shown = new List<string>();
            // A WinForms timer ticks on this thread's message loop, so it fires only while the
            // action pumps messages, for example inside a modal box.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies OpenForms first, because answering a box closes it and changes
                    // the collection during the loop.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f is Form_Message_Error || f is Form_Message_Warning).ToList())
                    {
                        shown.Add(box.Controls["label_StopMoniter"].Text);
                        // Warnings are answered Yes and errors OK; setting DialogResult on a modal
                        // form closes it.
                        box.DialogResult = box is Form_Message_Warning ? DialogResult.Yes : DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all nested children; Single throws unless exactly one control has this
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by reflection; with a wrong name GetField returns
            // null and the GetValue call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void OnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            // WinForms controls need a single-threaded apartment, so the body runs on a fresh STA
            // thread rather than on the test runner's thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // An exception from the body is thrown again on the test thread, wrapped with the same
            // message, so a failed assert inside the body fails the test.
            if (error != null) throw new Exception(error.Message, error);
        }
    }
}
