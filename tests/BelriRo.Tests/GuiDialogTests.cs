/*
 * Tests settings-window dialogs that check their own input by driving their controls while each
 * dialog is shown modally on an STA thread. OnUiThread runs a test body on that thread and
 * rethrows its exception on the test thread. Drive starts a timer that, tick by tick, applies one
 * input step, then answers any error or warning box the step opened and records its type and text.
 * A dialog the steps leave open is cancelled. The tests then check how many boxes appeared, the
 * dialog result and the values the dialog exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelriRo.Gui;
using BelriRo.Gui.Forms;
using BelriRo.Utils;
using BelriRo.Utils.APPLib.Ini;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The dialogs of the settings window that check input themselves, driven through their own
    /// controls while shown. Needs a display (Xvfb).
    /// </summary>
    [Collection("UserFolder")]
    public class GuiDialogTests
    {
        [Fact]
        public void Unicast_RangeMustRunUpwardsAndBeNew_ThenIsTakenNormalised()
        {
            OnUiThread(() =>
            {
                // The existing range in ListData is what makes the second step's identical range a
                // duplicate.
                using (var dialog = new Form_IPUnicast(false) { ListData = { "127.0.0.1-127.0.0.9" } })
                {
                    var shown = Drive(dialog,
                        d => { Find<RadioButton>(d, "radioButton_AddrRange").Checked = true; SetRange(d, "127.0.0.20", "127.0.0.10"); },
                        d => SetRange(d, "127.0.0.1", "127.0.0.9"),
                        d => SetRange(d, "127.0.0.1", "127.0.0.010"));

                    // One error box for the descending range (20 to 10) and one for the duplicate;
                    // the third range is accepted without a box.
                    Assert.Equal(2, shown.Count);
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(Form_IPUnicast.AddrInputType.AddrInputRange, dialog.InputType);
                    Assert.Equal("127.0.0.1-127.0.0.10", dialog.AddrRange);
                }
            });
        }

        [Fact]
        public void Unicast_FileGivesItsDistinctAddressesAfterWarningAboutTheRest()
        {
            var file = Path.GetTempFileName();
            // One plain address, one with spaces and leading zeros, a host name, a repeat of the
            // first address and an address with an octet above 255.
            File.WriteAllLines(file, new[] { "127.0.0.1", " 127.0.0.002 ", "printer-a", "127.0.0.1", "300.1.1.1" });
            try
            {
                OnUiThread(() =>
                {
                    using (var dialog = new Form_IPUnicast(false))
                    {
                        var shown = Drive(dialog, d =>
                        {
                            Find<RadioButton>(d, "radioButton_AddrFile").Checked = true;
                            Find<TextBox>(d, "textBox_FilePath").Text = file;
                            Find<Button>(d, "button_OK").PerformClick();
                        });

                        Assert.Single(shown);
                        Assert.StartsWith(nameof(Form_Message_Warning), shown[0]);
                        Assert.Equal(DialogResult.OK, dialog.DialogResult);
                        // Only the two valid addresses remain, trimmed, normalised and each listed
                        // once.
                        Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, dialog.ListFileReadData);
                    }
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MonitoringTarget_RefusesAShortMac_AddsAValidOneUpperCased()
        {
            OnUiThread(() =>
            {
                using (var dialog = new Form_MonitoringTarget(AddDeviceType.MacAddress))
                {
                    // The first address has five octets and raises an error; the second is
                    // accepted after its spaces are trimmed.
                    var shown = Drive(dialog,
                        d => Type(d, "00:1b:a9:12:34"),
                        d => Type(d, " 00:1b:a9:12:34:56 "));

                    Assert.Single(shown);
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(new[] { "00:1B:A9:12:34:56" }, dialog.ListAddData);
                }
            });
        }

        [Fact]
        public void SnmpV3_WeakDesKeyIsRefused_BinaryKeysAreWrittenToEtc()
        {
            const string authKey = "00112233445566778899aabbccddeeff";
            const string privKey = "0123456789abcdef0123456789abcdef";
            var file = Path.GetTempFileName();
            try
            {
                // The dialog saves its settings into this shared configuration, which is then
                // written to the file and checked.
                Form_Configuration.Config = new ConfigurationControl();
                OnUiThread(() =>
                {
                    using (var dialog = new Form_EditSNMPv3())
                    {
                        var shown = Drive(dialog,
                            d =>
                            {
                                Find<RadioButton>(d, "radioButton_BinaryKey").Checked = true;
                                Find<TextBox>(d, "textBox_UserName").Text = "printer-md5";
                                Find<ComboBox>(d, "comboBox_AuthMethod").SelectedIndex = 0;
                                Find<ComboBox>(d, "comboBox_PriProtocol").SelectedIndex = 0;
                                Find<TextBox>(d, "textBox_AuthKey").Text = authKey;
                                // The first half of this private key is a weak DES key, so the
                                // first step should raise an error box and leave the dialog open
                                // for the second step.
                                Find<TextBox>(d, "textBox_PriKey").Text = "0101010101010101" + "0123456789abcdef";
                                Find<Button>(d, "button_OK").PerformClick();
                            },
                            d =>
                            {
                                Find<TextBox>(d, "textBox_PriKey").Text = privKey;
                                Find<Button>(d, "button_OK").PerformClick();
                            });

                        Assert.Single(shown);
                        Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    }
                });
                Assert.Equal(0, Form_Configuration.Config.SetFile(file));

                // The private key must not appear in the file as typed, yet reading the file back
                // must return it unchanged.
                Assert.DoesNotContain(privKey, File.ReadAllText(file));
                var read = new ConfigurationControl();
                Assert.Equal(ConfigurationControlBase.ParseIniFileError.Normal, read.GetFileWithErrorCode(file).Item1);
                Assert.Equal(ConfigurationSectionEtc.Snmpv3KeyType.BinaryKey, read.SectionEtc.Snmpv3Keytype);
                Assert.Equal("printer-md5", read.SectionEtc.Snmpv3UserName);
                Assert.Equal(ConfigurationSectionEtc.Snmpv3HashType.Md5, read.SectionEtc.Snmpv3Hash);
                Assert.Equal(authKey, read.SectionEtc.Snmpv3AuthKey);
                Assert.Equal(privKey, read.SectionEtc.Snmpv3PriKey);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static void SetRange(Form dialog, string start, string end)
        {
            Find<TextBox>(dialog, "textBox_RangeStart").Text = start;
            Find<TextBox>(dialog, "textBox_RangeEnd").Text = end;
            Find<Button>(dialog, "button_OK").PerformClick();
        }

        private static void Type(Form dialog, string text)
        {
            Find<TextBox>(dialog, "textBox_InputData").Text = text;
            Find<Button>(dialog, "button_OK").PerformClick();
        }

        /// <summary>
        /// Shows dialog and runs one step a timer tick. A message box that opens is answered (Yes
        /// or OK) first and its type and text are returned; a dialog still open after the last
        /// step is cancelled.
        /// </summary>
        private static List<string> Drive(Form dialog, params Action<Form>[] steps)
        {
            var shown = new List<string>();
            var next = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Open boxes are checked before the next step, so a step that raises a box has
                    // it answered before another step runs.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Form_Message_Error || f is Form_Message_Warning);
                    if (box != null)
                    {
                        shown.Add(box.GetType().Name + ": " + string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                        // Setting DialogResult closes the modal box; a warning is answered Yes so
                        // the dialog goes on with its action.
                        box.DialogResult = box is Form_Message_Warning ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (next < steps.Length)
                    {
                        // Run after the tick: Mono does not tick a timer again while its handler
                        // runs, and a step may open a message box.
                        var step = steps[next++];
                        // step is read into a local before the call, so the queued delegate keeps
                        // this step after next moves on.
                        dialog.BeginInvoke((Action)(() => step(dialog)));
                    }
                    else if (dialog.Visible)
                    {
                        // Cancelling ends ShowDialog, so a dialog that refuses every step cannot
                        // block the test.
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                // ShowDialog blocks this thread and runs the message loop that fires the timer
                // ticks until the dialog closes.
                dialog.ShowDialog();
            }
            return shown;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls as well; Single throws if the name is missing or matches
            // more than one control.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void OnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            // Windows Forms dialogs need a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // The wrapped exception keeps the original as its inner exception, so the failing
            // assertion still shows.
            if (error != null) throw new Exception(error.Message, error);
        }
    }
}
