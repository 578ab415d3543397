using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Gui.ConfigurationPanels
{
	/// <summary>
	/// Read-only overview of the configuration held in Form_Configuration.Config. SetSummaryItems
	/// rebuilds every field and repositions the rows that hide or show with the settings.
	/// </summary>
	public class UserControlSummary : UserControl
	{
		private const int WM_PARENTNOTIFY = 0x0210;
		/// <summary>
		/// Vertical gap in pixels between SMTP rows. The wheel handler also uses it for its
		/// 10-pixel step.
		/// </summary>
		private const int SpaceItem = 11;
		/// <summary>
		/// Gap in pixels above each section link and between SNMP rows.
		/// </summary>
		private const int SpaceLinkTop = 20;
		/// <summary>
		/// Gap in pixels between the "Other" link and the password lock row.
		/// </summary>
		private const int SpaceLinkBottom = 7;
		/// <summary>
		/// Lists of up to this many lines are shown without scroll bars. One more line turns on
		/// both bars.
		/// </summary>
		private const int MaxViewNum = 3;
		public List<DeviceStatusEmailProfileGui> ProfilesGui;
		/// <summary>
		/// Static, so all instances share one list, and each construction replaces it with a new
		/// empty one. It is only read here, by SetSummaryItems_DeviceLogSettings, so other code
		/// must fill it before the summary is built.
		/// </summary>
		public static List<string> DeviceLogToAddresses;

		// Shared Text
		private static readonly string SummaryTextFailed = Strings.StringTable_Main.Value_Failed;

		private static readonly string SummaryTextAuthNone = Strings.StringTable_Main.AuthType_None;
		private static readonly string SummaryTextAuthSmtp = Strings.StringTable_Main.AuthType_SMTP;

		/// <summary>
		/// SSL "none" reuses the authentication "None" text, so both show the same word.
		/// </summary>
		private static readonly string SummaryTextSslNone = Strings.StringTable_Main.AuthType_None;
		private static readonly string SummaryTextSslSsl = Strings.StringTable_Main.EncryType_SSL;
		private static readonly string SummaryTextSslTls = Strings.StringTable_Main.EncryType_TLS;

		private static readonly string SummaryTextOn = Strings.StringTable_Main.Status_On;
		private static readonly string SummaryTextOff = Strings.StringTable_Main.Status_Off;
		private IContainer components = null;

		public UserControlSummary()
		{
			// In Proxy mode this returns before InitializeComponent, so every child control field
			// stays null and the two lists below are never created. SetSummaryItems must not be
			// called on such an instance.
			if (CommonUtil.GetMode() == CommonUtil.Mode.Proxy)
			{
				return;
			}

			this.InitializeComponent();

			// In the designer, the lists are left null and only the generated layout is built.
			if (this.IsInDesignMode)
			{
				return;
			}

			// The lists are created only in normal, non-designer use. In Proxy mode or in the
			// designer they stay null.
			ProfilesGui = new List<DeviceStatusEmailProfileGui>();
			DeviceLogToAddresses = new List<string>();
		}

		protected bool IsInDesignMode
		{
			// DesignMode is still false inside a constructor because the designer has not yet
			// sited the control. The LicenseManager check covers that case.
			get { return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
		}

		/// <summary>
		/// Order matters for layout. The SMTP step sets the visibility and position of the SSL/TLS
		/// and verify-certificate rows, and SetSnmpGui places the SNMP block from them. SetSnmpGui
		/// sets the SNMPv3 rows that SetOtherGui then reads. Reordering these calls stacks sections
		/// on stale positions.
		/// </summary>
		public void SetSummaryItems()
		{
			this.SetSummaryItems_TargetDeviceSearchSettings();
			this.SetSummaryItems_DeviceLogSettings();
			this.SetSummaryItems_DeviceStatusSettings();
			this.SetSummaryItems_SMTPServerSettings();
			this.SetSummaryItems_SNMPSettings();
			this.SetSummaryItems_Other();
		}

		private void SetSummaryItems_TargetDeviceSearchSettings()
		{
			// [Device Target Search Settings] -----------
			this.label_SearchDevice.Text = string.Empty;
			// Builds a comma-separated list of the enabled search types, e.g. "USB,Broadcast". A
			// comma is added only once the label already holds text, so the list has no leading
			// comma. All four disabled leaves the label empty.
			if (Form_Configuration.Config.SectionDeviceTarget.EnableUsb)
			{
				if (this.label_SearchDevice.Text.Length != 0)
				{
					this.label_SearchDevice.Text += ",";
				}

				this.label_SearchDevice.Text += Strings.StringTable_Main.SearchType_USB;
			}

			if (Form_Configuration.Config.SectionDeviceTarget.EnableBroadcast)
			{
				if (this.label_SearchDevice.Text.Length != 0)
				{
					this.label_SearchDevice.Text += ",";
				}

				this.label_SearchDevice.Text += Strings.StringTable_Main.SearchType_Broadcast;
			}

			if (Form_Configuration.Config.SectionDeviceTarget.EnableUnicast)
			{
				if (this.label_SearchDevice.Text.Length != 0)
				{
					this.label_SearchDevice.Text += ",";
				}

				this.label_SearchDevice.Text += Strings.StringTable_Main.SearchType_Unicast;
			}

			if (Form_Configuration.Config.SectionDeviceTarget.EnableBragent)
			{
				if (this.label_SearchDevice.Text.Length != 0)
				{
					this.label_SearchDevice.Text += ",";
				}

				this.label_SearchDevice.Text += Strings.StringTable_Main.SearchType_Agent;
			}

			// Bradcast
			this.textBox_IPBroadcast.Text = string.Empty;
			// One address per line, with no trailing newline. An empty list leaves the box empty.
			foreach (string addr in Form_Configuration.Config.SectionDeviceTarget.BroadcastAddresses)
			{
				if (this.textBox_IPBroadcast.Text.Length != 0)
				{
					this.textBox_IPBroadcast.Text += Environment.NewLine;
				}

				this.textBox_IPBroadcast.Text += addr;
			}

			// Unicast
			this.textBox_IPUnicast.Text = string.Empty;
			foreach (string addr in Form_Configuration.Config.SectionDeviceTarget.UnicastAddresses)
			{
				if (this.textBox_IPUnicast.Text.Length != 0)
				{
					this.textBox_IPUnicast.Text += Environment.NewLine;
				}

				this.textBox_IPUnicast.Text += addr;
			}

			// IP ranges go into the same box as unicast addresses, after them, written as
			// "start-end".
			foreach (ConfigurationTargetIpRange range in Form_Configuration.Config.SectionDeviceTargetIpRanges)
			{
				if (this.textBox_IPUnicast.Text.Length != 0)
				{
					this.textBox_IPUnicast.Text += Environment.NewLine;
				}

				this.textBox_IPUnicast.Text += range.Start + "-" + range.End;
			}

			// Bragent
			this.textBox_AgentBroadcast.Text = string.Empty;
			foreach (string addr in Form_Configuration.Config.SectionDeviceTarget.BragentAddresses)
			{
				if (this.textBox_AgentBroadcast.Text.Length != 0)
				{
					this.textBox_AgentBroadcast.Text += Environment.NewLine;
				}

				this.textBox_AgentBroadcast.Text += addr;
			}

			this.label_MoniterdDevices.Text = Form_Configuration.GetMonitoringDeviceCount().ToString();

			this.textBox_Schedule.Text = string.Empty;
			// Counts down so that a newline goes between entries but not after the last one.
			// Scroll bars appear only when there are more than MaxViewNum (3) entries.
			int i = Form_Configuration.Config.SectionDeviceTargetSchedule.Count;
			this.textBox_Schedule.ScrollBars = (i <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;
			foreach (var item in Form_Configuration.Config.SectionDeviceTargetSchedule)
			{
				string scheduleString = ScheduleDataUtils.ScheduleData2Str_OneLine(item);
				this.textBox_Schedule.Text += scheduleString;
				i--;
				if (i > 0)
				{
					this.textBox_Schedule.Text += Environment.NewLine;
				}
			}
		}

		private void SetSummaryItems_DeviceStatusSettings()
		{
			// [Device Status Settings] ---------------------
			label_Summary_SendNotification.Text =
					(Form_Configuration.Config.SectionDeviceStatus.Enable) ? Strings.StringTable_Main.Status_On : Strings.StringTable_Main.Status_Off;

			this.label1_Summary_NtfFromAddress.Text = Form_Configuration.Config.SectionDeviceStatus.EmailFrom;
			this.label_NTFPeriod.Text = Form_Configuration.Config.SectionDeviceStatus.NetworkPeriod.ToString();

			// Both profile slots are cleared first, so a slot with no matching profile shows empty
			// rather than text from an earlier call.
			this.label_ProfileName1.Text = string.Empty;
			this.label_Profile_Language1.Text = string.Empty;
			this.textBox_Summary_NtfProf1.Text = string.Empty; // Prof#1
			this.textBox_Summary_NotifyItem1.Text = string.Empty; // item#1

			this.label_ProfileName2.Text = string.Empty;
			this.label_Profile_Language2.Text = string.Empty;
			this.textBox_Summary_NtfProf2.Text = string.Empty; // Prof#2
			this.textBox_Summary_NotifyItem2.Text = string.Empty; // item#2

			// Only the first two profiles have controls. The loop stops at the third, and any
			// further profiles are not shown.
			for (int i = 0; i < Form_Configuration.Config.SectionDeviceStatusEmailProfile.Count; i++)
			{
				string emailToString = string.Empty;
				string notifyItemString = string.Empty;
				// Addresses are joined with newlines and nothing is added after the last one. The
				// raw count, not the line count, decides scroll bars below.
				int addressCount = Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].EmailTo.Count;
				int num = addressCount;
				foreach (string emailToAddr in Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].EmailTo)
				{
					emailToString += emailToAddr;
					num--;
					if (num > 0)
					{
						emailToString += Environment.NewLine;
					}
				}

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusTonerInkLow)
					? Strings.StringTable_Main.StatusInfo_TonerLow + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusReplaceTonerInk)
					? Strings.StringTable_Main.StatusInfo_ReplaceToner + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusReplaceDrum)
					? Strings.StringTable_Main.StatusInfo_ReplaceDrum + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusConsumableWarningsUserRepairable)
					? Strings.StringTable_Main.StatusInfo_ConsumableWarn_UR + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusConsumableErrorsUserRepairable)
					? Strings.StringTable_Main.StatusInfo_ConsumableErr_UR + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusConsumableWarningsRequiresServiceEnginner)
					? Strings.StringTable_Main.StatusInfo_ConsumableWarn_RSE + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusConsumableErrorsRequiresServiceEnginner)
					? Strings.StringTable_Main.StatusInfo_ConsumableErr_RSE + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusCoverOpen)
					? Strings.StringTable_Main.StatusInfo_CoverOpen + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusPaperJam)
					? Strings.StringTable_Main.StatusInfo_PaperJams + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusMemoryErrors)
					? Strings.StringTable_Main.StatusInfo_MemoryErr + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusPaperInputErrors)
					? Strings.StringTable_Main.StatusInfo_PaperInputErr + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusPaperOutputErrors)
					? Strings.StringTable_Main.StatusInfo_PaperOutputErr + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusInstallationErrors)
					? Strings.StringTable_Main.StatusInfo_InstallationErr + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusHardwareErrors)
					? Strings.StringTable_Main.StatusInfo_HW_MEC_Err + "\r\n"
					: string.Empty;

				notifyItemString += (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].StatusMiscErrors)
					? Strings.StringTable_Main.StatusInfo_MisErr + "\r\n"
					: string.Empty;

				// Counted before the trailing "\r\n" is removed, so this equals the number of
				// selected items: each adds exactly one "\r\n". For example, 4 selected items give
				// 4 matches, which is more than MaxViewNum (3), so the box gets scroll bars.
				int textLineCount = Regex.Matches(notifyItemString, @"\n").Count;
				// Strips the "\r\n" after the last item. The length check covers a profile with no
				// items selected: the string is then empty, and Remove(-2) would throw
				// ArgumentOutOfRangeException.
				if (notifyItemString.Length >= 2)
				{
					notifyItemString = notifyItemString.Remove(notifyItemString.Length - 2);
				}

				if (i == 0)
				{
					// Profile #1
					this.label_ProfileName1.Text = Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].Name;

					// Any language without its own case, Brazil included only where listed, falls
					// back to the English label.
					switch (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].Lang)
					{
						case DeviceStatusEmailLanguage.Danish:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Danish;
							break;
						case DeviceStatusEmailLanguage.Dutch:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Dutch;
							break;
						case DeviceStatusEmailLanguage.English:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_English;
							break;
						case DeviceStatusEmailLanguage.Finnish:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Finnish;
							break;
						case DeviceStatusEmailLanguage.French:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_French;
							break;
						case DeviceStatusEmailLanguage.Germany:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_German;
							break;
						case DeviceStatusEmailLanguage.Italian:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Italian;
							break;
						case DeviceStatusEmailLanguage.Japanese:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Japanese;
							break;
						case DeviceStatusEmailLanguage.Norwegian:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Norwegian;
							break;
						case DeviceStatusEmailLanguage.Portuguese:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Portuguese;
							break;
						case DeviceStatusEmailLanguage.Brazilian:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Brazil;
							break;
						case DeviceStatusEmailLanguage.Russian:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Russian;
							break;
						case DeviceStatusEmailLanguage.ChineseSimple:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_SimpleChinese;
							break;
						case DeviceStatusEmailLanguage.Spanish:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Spanish;
							break;
						case DeviceStatusEmailLanguage.Swedish:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_Swedish;
							break;
						// Unlisted language values show as English.
						default:
							this.label_Profile_Language1.Text = Strings.StringTable_Main.Language_English;
							break;
					}

					this.textBox_Summary_NtfProf1.Text = emailToString;
					this.textBox_Summary_NotifyItem1.Text = notifyItemString;
					this.textBox_Summary_NtfProf1.ScrollBars = (addressCount <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;

					this.textBox_Summary_NotifyItem1.ScrollBars = (textLineCount <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;
				}
				else if (i == 1)
				{
					// Profile #2
					this.label_ProfileName2.Text = Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].Name;

					// Same mapping as profile 1. Keep the two switches in step when a language is
					// added.
					switch (Form_Configuration.Config.SectionDeviceStatusEmailProfile[i].Lang)
					{
						case DeviceStatusEmailLanguage.Danish:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Danish;
							break;
						case DeviceStatusEmailLanguage.Dutch:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Dutch;
							break;
						case DeviceStatusEmailLanguage.English:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_English;
							break;
						case DeviceStatusEmailLanguage.Finnish:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Finnish;
							break;
						case DeviceStatusEmailLanguage.French:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_French;
							break;
						case DeviceStatusEmailLanguage.Germany:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_German;
							break;
						case DeviceStatusEmailLanguage.Italian:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Italian;
							break;
						case DeviceStatusEmailLanguage.Japanese:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Japanese;
							break;
						case DeviceStatusEmailLanguage.Norwegian:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Norwegian;
							break;
						case DeviceStatusEmailLanguage.Portuguese:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Portuguese;
							break;
						case DeviceStatusEmailLanguage.Brazilian:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Brazil;
							break;
						case DeviceStatusEmailLanguage.Russian:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Russian;
							break;
						case DeviceStatusEmailLanguage.ChineseSimple:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_SimpleChinese;
							break;
						case DeviceStatusEmailLanguage.Spanish:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Spanish;
							break;
						case DeviceStatusEmailLanguage.Swedish:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_Swedish;
							break;
						default:
							this.label_Profile_Language2.Text = Strings.StringTable_Main.Language_English;
							break;
					}

					this.textBox_Summary_NtfProf2.Text = emailToString;
					this.textBox_Summary_NotifyItem2.Text = notifyItemString;
					this.textBox_Summary_NtfProf2.ScrollBars = (addressCount <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;

					this.textBox_Summary_NotifyItem2.ScrollBars = (textLineCount <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;
				}
				else
				{
					// nothing to do
					break;
				}
			}
		}

		private void SetSummaryItems_DeviceLogSettings()
		{
			// [Device Log Settings] --------------------------------
			this.label_Summary_SendLogs.Text = (Form_Configuration.Config.SectionDeviceLog.Enable) ? Strings.StringTable_Main.Status_On : Strings.StringTable_Main.Status_Off;
			this.textBox_Summary_Schedule.Text = string.Empty;
			int i = Form_Configuration.Config.SectionDeviceLogSchedule.Count;
			this.textBox_Summary_Schedule.ScrollBars = (i <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;
			foreach (var item in Form_Configuration.Config.SectionDeviceLogSchedule)
			{
				ConfigurationScheduleWrapper wrapper = new ConfigurationScheduleWrapper(item);
				string scheduleString = wrapper.ToString();
				this.textBox_Summary_Schedule.Text += scheduleString;
				i--;
				if (i > 0)
				{
					this.textBox_Summary_Schedule.Text += Environment.NewLine;
				}
			}

			this.label_Summary_DeviceLog_FromAddress.Text = Form_Configuration.Config.SectionDeviceLog.EmailFrom;
			this.textBox_Summary_ToAddress.Text = string.Empty;
			// i is reused here for the to-address count, with the same rule: scroll bars only
			// above MaxViewNum lines.
			i = DeviceLogToAddresses.Count;
			this.textBox_Summary_ToAddress.ScrollBars = (i <= MaxViewNum) ? ScrollBars.None : ScrollBars.Both;
			foreach (string toAddress in DeviceLogToAddresses)
			{
				this.textBox_Summary_ToAddress.Text += toAddress;
				i--;
				if (i > 0)
				{
					this.textBox_Summary_ToAddress.Text += Environment.NewLine;
				}
			}

			this.label_Summary_LogInf.Text = string.Empty;
			// This is the first item, so the label is empty here and no comma is needed before it.
			if (Form_Configuration.Config.SectionDeviceLog.LogitemStatus)
			{
				this.label_Summary_LogInf.Text += Strings.StringTable_Main.LogInfo_Status;
			}

			if (Form_Configuration.Config.SectionDeviceLog.LogitemConsumableMeter)
			{
				if (this.label_Summary_LogInf.Text.Length != 0)
				{
					this.label_Summary_LogInf.Text += ",";
				}

				this.label_Summary_LogInf.Text += Strings.StringTable_Main.LogInfo_ConsumablesMeter;
			}

			if (Form_Configuration.Config.SectionDeviceLog.LogitemConsumableReplace)
			{
				if (this.label_Summary_LogInf.Text.Length != 0)
				{
					this.label_Summary_LogInf.Text += ",";
				}

				this.label_Summary_LogInf.Text += Strings.StringTable_Main.LogInfo_Consumables_ReplaceCount;
			}

			if (Form_Configuration.Config.SectionDeviceLog.LogitemPaperJams)
			{
				if (this.label_Summary_LogInf.Text.Length != 0)
				{
					this.label_Summary_LogInf.Text += ",";
				}

				this.label_Summary_LogInf.Text += Strings.StringTable_Main.LogInfo_PaperJams;
			}

			if (Form_Configuration.Config.SectionDeviceLog.LogitemJamCount)
			{
				if (this.label_Summary_LogInf.Text.Length != 0)
				{
					this.label_Summary_LogInf.Text += ",";
				}

				this.label_Summary_LogInf.Text += Strings.StringTable_Main.LogInfo_JamCount;
			}

			if (Form_Configuration.Config.SectionDeviceLog.LogitemErrorHistories)
			{
				if (this.label_Summary_LogInf.Text.Length != 0)
				{
					this.label_Summary_LogInf.Text += ",";
				}

				this.label_Summary_LogInf.Text += Strings.StringTable_Main.LogInfo_ErrorHist;
			}

			// Shows the enum member name in capitals (CSV, XML), not a localized string.
			this.label_Summary_Format.Text = Form_Configuration.Config.SectionDeviceLog.LogFormat.ToString().ToUpperInvariant();
		}

		private void SetSummaryItems_SMTPServerSettings()
		{
			// [SMTP Server Settings] -----------------------------
			this.label_ServerName.Text = Form_Configuration.Config.SectionSmtpSettings.ServerName;
			this.label_Port.Text = Form_Configuration.Config.SectionSmtpSettings.ServerPort.ToString();

			// Authentificaion
			this.SetAuthentificationGui();

			// SMTP over SSL
			this.SetSmtpOverSslGui();
		}

		private void SetSummaryItems_SNMPSettings()
		{
			// [SNMP Settings] -----------------------------
			this.label_SnmpTimeout.Text = Form_Configuration.Config.SectionDeviceTarget.Timeout.ToString();

			this.label_EnableV1.Text = (Form_Configuration.Config.SectionEtc.Snmpv1Enable) ? Strings.StringTable_Main.Status_On : Strings.StringTable_Main.Status_Off;
			this.label_CommNameGet.Text = Form_Configuration.Config.SectionEtc.Snmpv1ReadCommunityName;
			this.label_CommNameSet.Text = Form_Configuration.Config.SectionEtc.Snmpv1WriteCommunityName;

			this.label_EnableV3.Text = (Form_Configuration.Config.SectionEtc.Snmpv3Enable) ? Strings.StringTable_Main.Status_On : Strings.StringTable_Main.Status_Off;
			this.label_SnmpUserName.Text = Form_Configuration.Config.SectionEtc.Snmpv3UserName;
			// Every hash type other than Md5 is shown as SHA1.
			this.label_SnmpAuthMethod.Text = (Form_Configuration.Config.SectionEtc.Snmpv3Hash == ConfigurationSectionEtc.Snmpv3HashType.Md5)
													 ? Strings.StringTable_Main.AuthenticationMethod_MD5
													 : Strings.StringTable_Main.AuthenticationMethod_SHA1;
			this.label_SnmpContextName.Text = Form_Configuration.Config.SectionEtc.Snmpv3ContextName;

			SetSnmpGui();
		}

		private void SetSummaryItems_Other()
		{
			// Shows On whenever any lock password hash is stored, and Off for a null or empty
			// hash.
			this.label_PasswordLock.Text =
					(string.IsNullOrEmpty(Form_Configuration.Config.SectionEtc.LockPasswordHash)) ? Strings.StringTable_Main.Status_Off : Strings.StringTable_Main.Status_On;

			this.SetOtherGui();
		}


		private void SetAuthentificationGui()
		{
			string authMethod;
			// The account name and password rows are shown only for SMTP AUTH.
			bool showItems = (Form_Configuration.Config.SectionSmtpSettings.Auth == SmtpSettingAuth.SmtpAuth);
			switch (Form_Configuration.Config.SectionSmtpSettings.Auth)
			{
				case SmtpSettingAuth.None:
					authMethod = SummaryTextAuthNone;
					break;
				case SmtpSettingAuth.SmtpAuth:
					authMethod = SummaryTextAuthSmtp;
					break;
				// Any auth value other than the two known ones shows the shared "failed" text.
				default:
					authMethod = SummaryTextFailed;
					break;
			}

			this.label_SmtpAuthMethod.Text = authMethod;

			this.label_Title_SMTPAUTHAccountName.Visible = showItems;
			this.label_SMTPAUTHAccountName.Visible = showItems;
			this.label_Title_SMTPAUTHAccountPass.Visible = showItems;
			this.label_SMTPAUTHAccountPass.Visible = showItems;
			if (showItems)
			{
				this.label_SMTPAUTHAccountName.Text = Form_Configuration.Config.SectionSmtpSettings.AuthUsername;

				string pass = Form_Configuration.Config.SectionSmtpSettings.AuthPassword;
				if (!string.IsNullOrEmpty(pass))
				{
					// The password is masked with one asterisk per character: an 8-character
					// password shows as "********". When the password is null or empty, the label
					// text is not changed.
					this.label_SMTPAUTHAccountPass.Text = new string('*', pass.Length);
				}

				// With the account rows shown, the SSL/TLS and verify-certificate rows are
				// restacked below the password row with a SpaceItem (11) pixel gap.
				this.label_Title_SSLTLS.Top = this.label_Title_SMTPAUTHAccountPass.Bottom + SpaceItem;
				this.label_SSLTLS.Top = this.label_Title_SMTPAUTHAccountPass.Bottom + SpaceItem;
				this.label_VerifyServerCert.Top = this.label_SSLTLS.Bottom + SpaceItem;
				this.label_Title_VerifyServerCert.Top = this.label_SSLTLS.Bottom + SpaceItem;
			}
			else
			{
				// Auth account and password items are invisible
				this.label_Title_SSLTLS.Top = this.label_Title_SMTPAUTHAccountName.Top;
				this.label_SSLTLS.Top = this.label_Title_SMTPAUTHAccountName.Top;
				this.label_VerifyServerCert.Top = this.label_Title_SSLTLS.Bottom + SpaceItem;
				this.label_Title_VerifyServerCert.Top = this.label_Title_SSLTLS.Bottom + SpaceItem;
			}
		}

		private void SetSmtpOverSslGui()
		{
			string sslTls;
			switch (Form_Configuration.Config.SectionSmtpSettings.Ssl)
			{
				case SmtpSettingSsl.Ssl:
					sslTls = SummaryTextSslSsl;
					break;
				case SmtpSettingSsl.Tls:
					sslTls = SummaryTextSslTls;
					break;
				case SmtpSettingSsl.None:
					sslTls = SummaryTextSslNone;
					break;
				// Any unknown encryption value shows the shared "failed" text.
				default:
					sslTls = SummaryTextFailed;
					break;
			}

			this.label_SSLTLS.Text = sslTls;

			// The verify-certificate row only applies to SSL or TLS, so it is hidden for None and
			// for unknown values.
			if ((Form_Configuration.Config.SectionSmtpSettings.Ssl == SmtpSettingSsl.Ssl)
				|| (Form_Configuration.Config.SectionSmtpSettings.Ssl == SmtpSettingSsl.Tls))
			{
				this.label_Title_VerifyServerCert.Visible = true;
				this.label_VerifyServerCert.Visible = true;
				this.label_VerifyServerCert.Text = (Form_Configuration.Config.SectionSmtpSettings.SslVerifyCertificate)
														   ? SummaryTextOn
														   : SummaryTextOff;
			}
			else
			{
				this.label_Title_VerifyServerCert.Visible = false;
				this.label_VerifyServerCert.Visible = false;
			}
		}

		private void SetSnmpGui()
		{
			// The community name rows are shown only when SNMPv1 is enabled, and the user, auth
			// method and context rows only when SNMPv3 is enabled. The layout below relies on
			// these flags.
			this.label_Title_CommunityName.Visible = Form_Configuration.Config.SectionEtc.Snmpv1Enable;
			this.label_Title_CommNameGet.Visible = Form_Configuration.Config.SectionEtc.Snmpv1Enable;
			this.label_Title_CommNameSet.Visible = Form_Configuration.Config.SectionEtc.Snmpv1Enable;
			this.label_CommNameGet.Visible = Form_Configuration.Config.SectionEtc.Snmpv1Enable;
			this.label_CommNameSet.Visible = Form_Configuration.Config.SectionEtc.Snmpv1Enable;
			this.label_Title_SnmpUserName.Visible = Form_Configuration.Config.SectionEtc.Snmpv3Enable;
			this.label_Title_SnmpAuthMethod.Visible = Form_Configuration.Config.SectionEtc.Snmpv3Enable;
			this.label_Title_SnmpContextName.Visible = Form_Configuration.Config.SectionEtc.Snmpv3Enable;
			this.label_SnmpUserName.Visible = Form_Configuration.Config.SectionEtc.Snmpv3Enable;
			this.label_SnmpAuthMethod.Visible = Form_Configuration.Config.SectionEtc.Snmpv3Enable;
			this.label_SnmpContextName.Visible = Form_Configuration.Config.SectionEtc.Snmpv3Enable;

			// Depends on SetSmtpOverSslGui having run. When the verify-certificate row is hidden,
			// the SNMP link sits SpaceLinkTop (20) below the SSL/TLS row instead.
			this.linkLabel_SnmpSetting.Top = (this.label_Title_VerifyServerCert.Visible)
													 ? this.label_Title_VerifyServerCert.Bottom + SpaceLinkTop
													 : this.label_Title_SSLTLS.Bottom + SpaceLinkTop;
			// The grey background label moves with the link so the section header stays shaded
			// behind it.
			this.label_BG_SNMP.Top = this.linkLabel_SnmpSetting.Top;

			this.label_Title_SnmpTimeout.Top = this.linkLabel_SnmpSetting.Bottom + SpaceLinkTop;
			this.label_SnmpTimeout.Top = this.label_Title_SnmpTimeout.Top;
			this.label_Title_SnmpTimeoutSeconds.Top = this.label_SnmpTimeout.Top;
			this.label_Title_EnableV1.Top = this.label_Title_SnmpTimeoutSeconds.Bottom + SpaceLinkTop;
			this.label_EnableV1.Top = this.label_Title_EnableV1.Top;
			this.label_Title_CommunityName.Top = this.label_EnableV1.Bottom + SpaceLinkTop;
			this.label_Title_CommNameGet.Top = this.label_Title_CommunityName.Bottom + SpaceLinkTop;
			this.label_CommNameGet.Top = this.label_Title_CommNameGet.Top;
			this.label_Title_CommNameSet.Top = this.label_CommNameGet.Bottom + SpaceLinkTop;
			this.label_CommNameSet.Top = this.label_Title_CommNameSet.Top;

			// When SNMPv1 is off its community name rows are hidden, so the v3 row moves up to sit
			// under the v1 enable row.
			this.label_Title_EnableV3.Top = (this.label_Title_CommNameSet.Visible) ? this.label_Title_CommNameSet.Bottom + SpaceLinkTop : this.label_Title_EnableV1.Bottom + SpaceLinkTop;
			this.label_EnableV3.Top = this.label_Title_EnableV3.Top;
			this.label_Title_SnmpUserName.Top = this.label_EnableV3.Bottom + SpaceLinkTop;
			this.label_SnmpUserName.Top = this.label_Title_SnmpUserName.Top;
			this.label_Title_SnmpAuthMethod.Top = this.label_SnmpUserName.Bottom + SpaceLinkTop;
			this.label_SnmpAuthMethod.Top = this.label_Title_SnmpAuthMethod.Top;
			this.label_Title_SnmpContextName.Top = this.label_SnmpAuthMethod.Bottom + SpaceLinkTop;
			this.label_SnmpContextName.Top = this.label_Title_SnmpContextName.Top;
		}

		private void SetOtherGui()
		{
			// Depends on SetSnmpGui having run. It follows the last visible SNMP row: the context
			// name row when v3 is on, otherwise the v3 enable row.
			this.linkLabel_Other.Top = (this.label_Title_SnmpContextName.Visible)
												   ? this.label_Title_SnmpContextName.Bottom + SpaceLinkTop
												   : this.label_Title_EnableV3.Bottom + SpaceLinkTop;
			this.label_BG_Other.Top = this.linkLabel_Other.Top;

			this.label_Title_PasswordLock.Top = this.linkLabel_Other.Bottom + SpaceLinkBottom;
			this.label_PasswordLock.Top = this.linkLabel_Other.Bottom + SpaceLinkBottom;

			// Pins label_Null to the bottom of the last row, so it tracks the end of the laid-out
			// content.
			this.label_Null.Top = this.label_PasswordLock.Bottom;
		}

		/// <summary>
		/// Only non-negative deltas move the view here, by SpaceItem - 1 = 10 pixels per notch. At
		/// the top with a positive delta nothing changes, and negative deltas are ignored by this
		/// handler.
		/// </summary>
		private void panel_SummaryContents_MouseWheel(object sender, MouseEventArgs e)
		{
			if (panel_SummaryContents.VerticalScroll.Visible)
			{
				if ((panel_SummaryContents.VerticalScroll.Value == 0) && (e.Delta > 0))
				{
					//nothing to do
				}
				else
				{
					if (e.Delta >= 0)
					{
						panel_SummaryContents.VerticalScroll.Value += SpaceItem - 1;

						panel_SummaryContents.Refresh();
						panel_SummaryContents.Invalidate();
						panel_SummaryContents.Update();
					}
				}
			}
		}

		/// <summary>
		/// WM_PARENTNOTIFY reaches this control when a child window is created or destroyed, or
		/// gets a mouse button press. Focusing the panel then routes later wheel messages to
		/// panel_SummaryContents_MouseWheel.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PARENTNOTIFY)
			{
				this.panel_SummaryContents.Focus();
			}

			base.WndProc(ref m);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlSummary));
			this.toolStrip1 = new ToolStrip();
			this.toolStripButton_Import = new ToolStripButton();
			this.toolStripButton_Export = new ToolStripButton();
			this.panel_SummaryContents = new Panel();
			this.label_Title_SnmpTimeoutSeconds = new System.Windows.Forms.Label();
			this.label_SnmpTimeout = new System.Windows.Forms.Label();
			this.label_SnmpContextName = new System.Windows.Forms.Label();
			this.label_SnmpAuthMethod = new System.Windows.Forms.Label();
			this.label_Title_SnmpContextName = new System.Windows.Forms.Label();
			this.label_Title_SnmpAuthMethod = new System.Windows.Forms.Label();
			this.linkLabel_SnmpSetting = new System.Windows.Forms.LinkLabel();
			this.label_SnmpUserName = new System.Windows.Forms.Label();
			this.label_EnableV3 = new System.Windows.Forms.Label();
			this.label_EnableV1 = new System.Windows.Forms.Label();
			this.label_Title_CommunityName = new System.Windows.Forms.Label();
			this.label_CommNameSet = new System.Windows.Forms.Label();
			this.label_CommNameGet = new System.Windows.Forms.Label();
			this.label_Title_SnmpUserName = new System.Windows.Forms.Label();
			this.label_Title_EnableV3 = new System.Windows.Forms.Label();
			this.label_Title_CommNameSet = new System.Windows.Forms.Label();
			this.label_Title_CommNameGet = new System.Windows.Forms.Label();
			this.label_Title_EnableV1 = new System.Windows.Forms.Label();
			this.label_Title_SnmpTimeout = new System.Windows.Forms.Label();
			this.label_BG_SNMP = new System.Windows.Forms.Label();
			this.textBox_Schedule = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label_NTFPeriod = new System.Windows.Forms.Label();
			this.label_NTFPeriodTitle2 = new System.Windows.Forms.Label();
			this.label_NTFPeriodTitle = new System.Windows.Forms.Label();
			this.label_ProfileName2 = new System.Windows.Forms.Label();
			this.label_ProfileName1 = new System.Windows.Forms.Label();
			this.label_Profile_Language2 = new System.Windows.Forms.Label();
			this.label_Profile_Language1 = new System.Windows.Forms.Label();
			this.label_Profile_LanguageTitle2 = new System.Windows.Forms.Label();
			this.label_Profile_LanguageTitle1 = new System.Windows.Forms.Label();
			this.textBox_Summary_NotifyItem2 = new System.Windows.Forms.TextBox();
			this.textBox_Summary_NtfProf2 = new System.Windows.Forms.TextBox();
			this.textBox_Summary_NotifyItem1 = new System.Windows.Forms.TextBox();
			this.textBox_Summary_NtfProf1 = new System.Windows.Forms.TextBox();
			this.textBox_Summary_ToAddress = new System.Windows.Forms.TextBox();
			this.textBox_Summary_Schedule = new System.Windows.Forms.TextBox();
			this.textBox_AgentBroadcast = new System.Windows.Forms.TextBox();
			this.textBox_IPUnicast = new System.Windows.Forms.TextBox();
			this.textBox_IPBroadcast = new System.Windows.Forms.TextBox();
			this.label_Null = new System.Windows.Forms.Label();
			this.label_Summary_LogInf = new System.Windows.Forms.Label();
			this.label_PasswordLock = new System.Windows.Forms.Label();
			this.label_Title_PasswordLock = new System.Windows.Forms.Label();
			this.linkLabel_Other = new System.Windows.Forms.LinkLabel();
			this.label_ProfileNameTitle2 = new System.Windows.Forms.Label();
			this.label_Profile_ItemTitle2 = new System.Windows.Forms.Label();
			this.label_Profile_EmailTitle2 = new System.Windows.Forms.Label();
			this.label_Profile_ItemTitle1 = new System.Windows.Forms.Label();
			this.label_ProfileNameTitle1 = new System.Windows.Forms.Label();
			this.label_Summary_Format = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.linkLabel_SMTPServerSetting = new System.Windows.Forms.LinkLabel();
			this.linkLabel_Notification = new System.Windows.Forms.LinkLabel();
			this.linkLabel_DeviceLog = new System.Windows.Forms.LinkLabel();
			this.linkLabel_TargetDevices = new System.Windows.Forms.LinkLabel();
			this.label_VerifyServerCert = new System.Windows.Forms.Label();
			this.label_SSLTLS = new System.Windows.Forms.Label();
			this.label_SmtpAuthMethod = new System.Windows.Forms.Label();
			this.label_Port = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label_SMTPAUTHAccountPass = new System.Windows.Forms.Label();
			this.label_SMTPAUTHAccountName = new System.Windows.Forms.Label();
			this.label_Title_VerifyServerCert = new System.Windows.Forms.Label();
			this.label_Title_SSLTLS = new System.Windows.Forms.Label();
			this.label_Title_SMTPAUTHAccountPass = new System.Windows.Forms.Label();
			this.label_ServerName = new System.Windows.Forms.Label();
			this.label_Title_SMTPAUTHAccountName = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label1_Summary_NtfFromAddress = new System.Windows.Forms.Label();
			this.label_Profile_EmailTitle1 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label_Summary_DeviceLog_FromAddress = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label_Summary_SendNotification = new System.Windows.Forms.Label();
			this.label_Summary_SendLogs = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label_MoniterdDevices = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label_SearchDevice = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label_BG_TargetDevices = new System.Windows.Forms.Label();
			this.label_BG_DeviceLog = new System.Windows.Forms.Label();
			this.label_BG_NTF = new System.Windows.Forms.Label();
			this.label_BG_SMTP = new System.Windows.Forms.Label();
			this.label_BG_Other = new System.Windows.Forms.Label();
			this.groupBox_SeparationLine = new System.Windows.Forms.GroupBox();
			this.toolStrip1.SuspendLayout();
			this.panel_SummaryContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.BackColor = System.Drawing.Color.White;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Import,
            this.toolStripButton_Export});
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.TabStop = true;
			// 
			// toolStripButton_Import
			// 
			resources.ApplyResources(this.toolStripButton_Import, "toolStripButton_Import");
			this.toolStripButton_Import.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
			this.toolStripButton_Import.Name = "toolStripButton_Import";
			// 
			// toolStripButton_Export
			// 
			resources.ApplyResources(this.toolStripButton_Export, "toolStripButton_Export");
			this.toolStripButton_Export.Margin = new System.Windows.Forms.Padding(7, 5, 5, 5);
			this.toolStripButton_Export.Name = "toolStripButton_Export";
			// 
			// panel_SummaryContents
			// 
			resources.ApplyResources(this.panel_SummaryContents, "panel_SummaryContents");
			this.panel_SummaryContents.BackColor = System.Drawing.Color.White;
			this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpTimeoutSeconds);
			this.panel_SummaryContents.Controls.Add(this.label_SnmpTimeout);
			this.panel_SummaryContents.Controls.Add(this.label_SnmpContextName);
			this.panel_SummaryContents.Controls.Add(this.label_SnmpAuthMethod);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpContextName);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpAuthMethod);
			this.panel_SummaryContents.Controls.Add(this.linkLabel_SnmpSetting);
			this.panel_SummaryContents.Controls.Add(this.label_SnmpUserName);
			this.panel_SummaryContents.Controls.Add(this.label_EnableV3);
			this.panel_SummaryContents.Controls.Add(this.label_EnableV1);
			this.panel_SummaryContents.Controls.Add(this.label_Title_CommunityName);
			this.panel_SummaryContents.Controls.Add(this.label_CommNameSet);
			this.panel_SummaryContents.Controls.Add(this.label_CommNameGet);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpUserName);
			this.panel_SummaryContents.Controls.Add(this.label_Title_EnableV3);
			this.panel_SummaryContents.Controls.Add(this.label_Title_CommNameSet);
			this.panel_SummaryContents.Controls.Add(this.label_Title_CommNameGet);
			this.panel_SummaryContents.Controls.Add(this.label_Title_EnableV1);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SnmpTimeout);
			this.panel_SummaryContents.Controls.Add(this.label_BG_SNMP);
			this.panel_SummaryContents.Controls.Add(this.textBox_Schedule);
			this.panel_SummaryContents.Controls.Add(this.label8);
			this.panel_SummaryContents.Controls.Add(this.label_NTFPeriod);
			this.panel_SummaryContents.Controls.Add(this.label_NTFPeriodTitle2);
			this.panel_SummaryContents.Controls.Add(this.label_NTFPeriodTitle);
			this.panel_SummaryContents.Controls.Add(this.label_ProfileName2);
			this.panel_SummaryContents.Controls.Add(this.label_ProfileName1);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_Language2);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_Language1);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_LanguageTitle2);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_LanguageTitle1);
			this.panel_SummaryContents.Controls.Add(this.textBox_Summary_NotifyItem2);
			this.panel_SummaryContents.Controls.Add(this.textBox_Summary_NtfProf2);
			this.panel_SummaryContents.Controls.Add(this.textBox_Summary_NotifyItem1);
			this.panel_SummaryContents.Controls.Add(this.textBox_Summary_NtfProf1);
			this.panel_SummaryContents.Controls.Add(this.textBox_Summary_ToAddress);
			this.panel_SummaryContents.Controls.Add(this.textBox_Summary_Schedule);
			this.panel_SummaryContents.Controls.Add(this.textBox_AgentBroadcast);
			this.panel_SummaryContents.Controls.Add(this.textBox_IPUnicast);
			this.panel_SummaryContents.Controls.Add(this.textBox_IPBroadcast);
			this.panel_SummaryContents.Controls.Add(this.label_Null);
			this.panel_SummaryContents.Controls.Add(this.label_Summary_LogInf);
			this.panel_SummaryContents.Controls.Add(this.label_PasswordLock);
			this.panel_SummaryContents.Controls.Add(this.label_Title_PasswordLock);
			this.panel_SummaryContents.Controls.Add(this.linkLabel_Other);
			this.panel_SummaryContents.Controls.Add(this.label_ProfileNameTitle2);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_ItemTitle2);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_EmailTitle2);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_ItemTitle1);
			this.panel_SummaryContents.Controls.Add(this.label_ProfileNameTitle1);
			this.panel_SummaryContents.Controls.Add(this.label_Summary_Format);
			this.panel_SummaryContents.Controls.Add(this.label5);
			this.panel_SummaryContents.Controls.Add(this.label1);
			this.panel_SummaryContents.Controls.Add(this.linkLabel_SMTPServerSetting);
			this.panel_SummaryContents.Controls.Add(this.linkLabel_Notification);
			this.panel_SummaryContents.Controls.Add(this.linkLabel_DeviceLog);
			this.panel_SummaryContents.Controls.Add(this.linkLabel_TargetDevices);
			this.panel_SummaryContents.Controls.Add(this.label_VerifyServerCert);
			this.panel_SummaryContents.Controls.Add(this.label_SSLTLS);
			this.panel_SummaryContents.Controls.Add(this.label_SmtpAuthMethod);
			this.panel_SummaryContents.Controls.Add(this.label_Port);
			this.panel_SummaryContents.Controls.Add(this.label20);
			this.panel_SummaryContents.Controls.Add(this.label_SMTPAUTHAccountPass);
			this.panel_SummaryContents.Controls.Add(this.label_SMTPAUTHAccountName);
			this.panel_SummaryContents.Controls.Add(this.label_Title_VerifyServerCert);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SSLTLS);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SMTPAUTHAccountPass);
			this.panel_SummaryContents.Controls.Add(this.label_ServerName);
			this.panel_SummaryContents.Controls.Add(this.label_Title_SMTPAUTHAccountName);
			this.panel_SummaryContents.Controls.Add(this.label19);
			this.panel_SummaryContents.Controls.Add(this.label18);
			this.panel_SummaryContents.Controls.Add(this.label13);
			this.panel_SummaryContents.Controls.Add(this.label10);
			this.panel_SummaryContents.Controls.Add(this.label1_Summary_NtfFromAddress);
			this.panel_SummaryContents.Controls.Add(this.label_Profile_EmailTitle1);
			this.panel_SummaryContents.Controls.Add(this.label9);
			this.panel_SummaryContents.Controls.Add(this.label_Summary_DeviceLog_FromAddress);
			this.panel_SummaryContents.Controls.Add(this.label6);
			this.panel_SummaryContents.Controls.Add(this.label_Summary_SendNotification);
			this.panel_SummaryContents.Controls.Add(this.label_Summary_SendLogs);
			this.panel_SummaryContents.Controls.Add(this.label27);
			this.panel_SummaryContents.Controls.Add(this.label21);
			this.panel_SummaryContents.Controls.Add(this.label7);
			this.panel_SummaryContents.Controls.Add(this.label_MoniterdDevices);
			this.panel_SummaryContents.Controls.Add(this.label3);
			this.panel_SummaryContents.Controls.Add(this.label_SearchDevice);
			this.panel_SummaryContents.Controls.Add(this.label25);
			this.panel_SummaryContents.Controls.Add(this.label23);
			this.panel_SummaryContents.Controls.Add(this.label22);
			this.panel_SummaryContents.Controls.Add(this.label4);
			this.panel_SummaryContents.Controls.Add(this.label2);
			this.panel_SummaryContents.Controls.Add(this.label_BG_TargetDevices);
			this.panel_SummaryContents.Controls.Add(this.label_BG_DeviceLog);
			this.panel_SummaryContents.Controls.Add(this.label_BG_NTF);
			this.panel_SummaryContents.Controls.Add(this.label_BG_SMTP);
			this.panel_SummaryContents.Controls.Add(this.label_BG_Other);
			this.panel_SummaryContents.Name = "panel_SummaryContents";
			this.panel_SummaryContents.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panel_SummaryContents_MouseWheel);
			// 
			// label_Title_SnmpTimeoutSeconds
			// 
			resources.ApplyResources(this.label_Title_SnmpTimeoutSeconds, "label_Title_SnmpTimeoutSeconds");
			this.label_Title_SnmpTimeoutSeconds.Name = "label_Title_SnmpTimeoutSeconds";
			// 
			// label_SnmpTimeout
			// 
			resources.ApplyResources(this.label_SnmpTimeout, "label_SnmpTimeout");
			this.label_SnmpTimeout.Name = "label_SnmpTimeout";
			// 
			// label_SnmpContextName
			// 
			resources.ApplyResources(this.label_SnmpContextName, "label_SnmpContextName");
			this.label_SnmpContextName.Name = "label_SnmpContextName";
			// 
			// label_SnmpAuthMethod
			// 
			resources.ApplyResources(this.label_SnmpAuthMethod, "label_SnmpAuthMethod");
			this.label_SnmpAuthMethod.Name = "label_SnmpAuthMethod";
			// 
			// label_Title_SnmpContextName
			// 
			resources.ApplyResources(this.label_Title_SnmpContextName, "label_Title_SnmpContextName");
			this.label_Title_SnmpContextName.Name = "label_Title_SnmpContextName";
			// 
			// label_Title_SnmpAuthMethod
			// 
			resources.ApplyResources(this.label_Title_SnmpAuthMethod, "label_Title_SnmpAuthMethod");
			this.label_Title_SnmpAuthMethod.Name = "label_Title_SnmpAuthMethod";
			// 
			// linkLabel_SnmpSetting
			// 
			resources.ApplyResources(this.linkLabel_SnmpSetting, "linkLabel_SnmpSetting");
			this.linkLabel_SnmpSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.linkLabel_SnmpSetting.Name = "linkLabel_SnmpSetting";
			this.linkLabel_SnmpSetting.TabStop = true;
			// 
			// label_SnmpUserName
			// 
			resources.ApplyResources(this.label_SnmpUserName, "label_SnmpUserName");
			this.label_SnmpUserName.Name = "label_SnmpUserName";
			// 
			// label_EnableV3
			// 
			resources.ApplyResources(this.label_EnableV3, "label_EnableV3");
			this.label_EnableV3.Name = "label_EnableV3";
			// 
			// label_EnableV1
			// 
			resources.ApplyResources(this.label_EnableV1, "label_EnableV1");
			this.label_EnableV1.Name = "label_EnableV1";
			// 
			// label_Title_CommunityName
			// 
			resources.ApplyResources(this.label_Title_CommunityName, "label_Title_CommunityName");
			this.label_Title_CommunityName.Name = "label_Title_CommunityName";
			// 
			// label_CommNameSet
			// 
			resources.ApplyResources(this.label_CommNameSet, "label_CommNameSet");
			this.label_CommNameSet.Name = "label_CommNameSet";
			// 
			// label_CommNameGet
			// 
			resources.ApplyResources(this.label_CommNameGet, "label_CommNameGet");
			this.label_CommNameGet.Name = "label_CommNameGet";
			// 
			// label_Title_SnmpUserName
			// 
			resources.ApplyResources(this.label_Title_SnmpUserName, "label_Title_SnmpUserName");
			this.label_Title_SnmpUserName.Name = "label_Title_SnmpUserName";
			// 
			// label_Title_EnableV3
			// 
			resources.ApplyResources(this.label_Title_EnableV3, "label_Title_EnableV3");
			this.label_Title_EnableV3.Name = "label_Title_EnableV3";
			// 
			// label_Title_CommNameSet
			// 
			resources.ApplyResources(this.label_Title_CommNameSet, "label_Title_CommNameSet");
			this.label_Title_CommNameSet.Name = "label_Title_CommNameSet";
			// 
			// label_Title_CommNameGet
			// 
			resources.ApplyResources(this.label_Title_CommNameGet, "label_Title_CommNameGet");
			this.label_Title_CommNameGet.Name = "label_Title_CommNameGet";
			// 
			// label_Title_EnableV1
			// 
			resources.ApplyResources(this.label_Title_EnableV1, "label_Title_EnableV1");
			this.label_Title_EnableV1.Name = "label_Title_EnableV1";
			// 
			// label_Title_SnmpTimeout
			// 
			resources.ApplyResources(this.label_Title_SnmpTimeout, "label_Title_SnmpTimeout");
			this.label_Title_SnmpTimeout.Name = "label_Title_SnmpTimeout";
			// 
			// label_BG_SNMP
			// 
			resources.ApplyResources(this.label_BG_SNMP, "label_BG_SNMP");
			this.label_BG_SNMP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.label_BG_SNMP.Name = "label_BG_SNMP";
			// 
			// textBox_Schedule
			// 
			this.textBox_Schedule.BackColor = System.Drawing.Color.White;
			this.textBox_Schedule.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox_Schedule, "textBox_Schedule");
			this.textBox_Schedule.Name = "textBox_Schedule";
			this.textBox_Schedule.ReadOnly = true;
			this.textBox_Schedule.TabStop = false;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label_NTFPeriod
			// 
			resources.ApplyResources(this.label_NTFPeriod, "label_NTFPeriod");
			this.label_NTFPeriod.Name = "label_NTFPeriod";
			// 
			// label_NTFPeriodTitle2
			// 
			resources.ApplyResources(this.label_NTFPeriodTitle2, "label_NTFPeriodTitle2");
			this.label_NTFPeriodTitle2.Name = "label_NTFPeriodTitle2";
			// 
			// label_NTFPeriodTitle
			// 
			resources.ApplyResources(this.label_NTFPeriodTitle, "label_NTFPeriodTitle");
			this.label_NTFPeriodTitle.Name = "label_NTFPeriodTitle";
			// 
			// label_ProfileName2
			// 
			resources.ApplyResources(this.label_ProfileName2, "label_ProfileName2");
			this.label_ProfileName2.Name = "label_ProfileName2";
			// 
			// label_ProfileName1
			// 
			resources.ApplyResources(this.label_ProfileName1, "label_ProfileName1");
			this.label_ProfileName1.Name = "label_ProfileName1";
			// 
			// label_Profile_Language2
			// 
			resources.ApplyResources(this.label_Profile_Language2, "label_Profile_Language2");
			this.label_Profile_Language2.Name = "label_Profile_Language2";
			// 
			// label_Profile_Language1
			// 
			resources.ApplyResources(this.label_Profile_Language1, "label_Profile_Language1");
			this.label_Profile_Language1.Name = "label_Profile_Language1";
			// 
			// label_Profile_LanguageTitle2
			// 
			resources.ApplyResources(this.label_Profile_LanguageTitle2, "label_Profile_LanguageTitle2");
			this.label_Profile_LanguageTitle2.Name = "label_Profile_LanguageTitle2";
			// 
			// label_Profile_LanguageTitle1
			// 
			resources.ApplyResources(this.label_Profile_LanguageTitle1, "label_Profile_LanguageTitle1");
			this.label_Profile_LanguageTitle1.Name = "label_Profile_LanguageTitle1";
			// 
			// textBox_Summary_NotifyItem2
			// 
			resources.ApplyResources(this.textBox_Summary_NotifyItem2, "textBox_Summary_NotifyItem2");
			this.textBox_Summary_NotifyItem2.BackColor = System.Drawing.Color.White;
			this.textBox_Summary_NotifyItem2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Summary_NotifyItem2.Name = "textBox_Summary_NotifyItem2";
			this.textBox_Summary_NotifyItem2.ReadOnly = true;
			this.textBox_Summary_NotifyItem2.TabStop = false;
			// 
			// textBox_Summary_NtfProf2
			// 
			resources.ApplyResources(this.textBox_Summary_NtfProf2, "textBox_Summary_NtfProf2");
			this.textBox_Summary_NtfProf2.BackColor = System.Drawing.Color.White;
			this.textBox_Summary_NtfProf2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Summary_NtfProf2.Name = "textBox_Summary_NtfProf2";
			this.textBox_Summary_NtfProf2.ReadOnly = true;
			this.textBox_Summary_NtfProf2.TabStop = false;
			// 
			// textBox_Summary_NotifyItem1
			// 
			resources.ApplyResources(this.textBox_Summary_NotifyItem1, "textBox_Summary_NotifyItem1");
			this.textBox_Summary_NotifyItem1.BackColor = System.Drawing.Color.White;
			this.textBox_Summary_NotifyItem1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Summary_NotifyItem1.Name = "textBox_Summary_NotifyItem1";
			this.textBox_Summary_NotifyItem1.ReadOnly = true;
			this.textBox_Summary_NotifyItem1.TabStop = false;
			// 
			// textBox_Summary_NtfProf1
			// 
			resources.ApplyResources(this.textBox_Summary_NtfProf1, "textBox_Summary_NtfProf1");
			this.textBox_Summary_NtfProf1.BackColor = System.Drawing.Color.White;
			this.textBox_Summary_NtfProf1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Summary_NtfProf1.Name = "textBox_Summary_NtfProf1";
			this.textBox_Summary_NtfProf1.ReadOnly = true;
			this.textBox_Summary_NtfProf1.TabStop = false;
			// 
			// textBox_Summary_ToAddress
			// 
			resources.ApplyResources(this.textBox_Summary_ToAddress, "textBox_Summary_ToAddress");
			this.textBox_Summary_ToAddress.BackColor = System.Drawing.Color.White;
			this.textBox_Summary_ToAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Summary_ToAddress.Name = "textBox_Summary_ToAddress";
			this.textBox_Summary_ToAddress.ReadOnly = true;
			this.textBox_Summary_ToAddress.TabStop = false;
			// 
			// textBox_Summary_Schedule
			// 
			this.textBox_Summary_Schedule.BackColor = System.Drawing.Color.White;
			this.textBox_Summary_Schedule.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox_Summary_Schedule, "textBox_Summary_Schedule");
			this.textBox_Summary_Schedule.Name = "textBox_Summary_Schedule";
			this.textBox_Summary_Schedule.ReadOnly = true;
			this.textBox_Summary_Schedule.TabStop = false;
			// 
			// textBox_AgentBroadcast
			// 
			resources.ApplyResources(this.textBox_AgentBroadcast, "textBox_AgentBroadcast");
			this.textBox_AgentBroadcast.BackColor = System.Drawing.Color.White;
			this.textBox_AgentBroadcast.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_AgentBroadcast.Name = "textBox_AgentBroadcast";
			this.textBox_AgentBroadcast.ReadOnly = true;
			this.textBox_AgentBroadcast.TabStop = false;
			// 
			// textBox_IPUnicast
			// 
			resources.ApplyResources(this.textBox_IPUnicast, "textBox_IPUnicast");
			this.textBox_IPUnicast.BackColor = System.Drawing.Color.White;
			this.textBox_IPUnicast.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_IPUnicast.Name = "textBox_IPUnicast";
			this.textBox_IPUnicast.ReadOnly = true;
			this.textBox_IPUnicast.TabStop = false;
			// 
			// textBox_IPBroadcast
			// 
			this.textBox_IPBroadcast.BackColor = System.Drawing.Color.White;
			this.textBox_IPBroadcast.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox_IPBroadcast, "textBox_IPBroadcast");
			this.textBox_IPBroadcast.Name = "textBox_IPBroadcast";
			this.textBox_IPBroadcast.ReadOnly = true;
			this.textBox_IPBroadcast.TabStop = false;
			// 
			// label_Null
			// 
			resources.ApplyResources(this.label_Null, "label_Null");
			this.label_Null.Name = "label_Null";
			// 
			// label_Summary_LogInf
			// 
			resources.ApplyResources(this.label_Summary_LogInf, "label_Summary_LogInf");
			this.label_Summary_LogInf.Name = "label_Summary_LogInf";
			// 
			// label_PasswordLock
			// 
			resources.ApplyResources(this.label_PasswordLock, "label_PasswordLock");
			this.label_PasswordLock.Name = "label_PasswordLock";
			// 
			// label_Title_PasswordLock
			// 
			resources.ApplyResources(this.label_Title_PasswordLock, "label_Title_PasswordLock");
			this.label_Title_PasswordLock.Name = "label_Title_PasswordLock";
			// 
			// linkLabel_Other
			// 
			resources.ApplyResources(this.linkLabel_Other, "linkLabel_Other");
			this.linkLabel_Other.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.linkLabel_Other.Name = "linkLabel_Other";
			this.linkLabel_Other.TabStop = true;
			// 
			// label_ProfileNameTitle2
			// 
			resources.ApplyResources(this.label_ProfileNameTitle2, "label_ProfileNameTitle2");
			this.label_ProfileNameTitle2.Name = "label_ProfileNameTitle2";
			// 
			// label_Profile_ItemTitle2
			// 
			resources.ApplyResources(this.label_Profile_ItemTitle2, "label_Profile_ItemTitle2");
			this.label_Profile_ItemTitle2.Name = "label_Profile_ItemTitle2";
			// 
			// label_Profile_EmailTitle2
			// 
			resources.ApplyResources(this.label_Profile_EmailTitle2, "label_Profile_EmailTitle2");
			this.label_Profile_EmailTitle2.Name = "label_Profile_EmailTitle2";
			// 
			// label_Profile_ItemTitle1
			// 
			resources.ApplyResources(this.label_Profile_ItemTitle1, "label_Profile_ItemTitle1");
			this.label_Profile_ItemTitle1.Name = "label_Profile_ItemTitle1";
			// 
			// label_ProfileNameTitle1
			// 
			resources.ApplyResources(this.label_ProfileNameTitle1, "label_ProfileNameTitle1");
			this.label_ProfileNameTitle1.Name = "label_ProfileNameTitle1";
			// 
			// label_Summary_Format
			// 
			resources.ApplyResources(this.label_Summary_Format, "label_Summary_Format");
			this.label_Summary_Format.Name = "label_Summary_Format";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// linkLabel_SMTPServerSetting
			// 
			resources.ApplyResources(this.linkLabel_SMTPServerSetting, "linkLabel_SMTPServerSetting");
			this.linkLabel_SMTPServerSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.linkLabel_SMTPServerSetting.Name = "linkLabel_SMTPServerSetting";
			this.linkLabel_SMTPServerSetting.TabStop = true;
			// 
			// linkLabel_Notification
			// 
			resources.ApplyResources(this.linkLabel_Notification, "linkLabel_Notification");
			this.linkLabel_Notification.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.linkLabel_Notification.Name = "linkLabel_Notification";
			this.linkLabel_Notification.TabStop = true;
			// 
			// linkLabel_DeviceLog
			// 
			resources.ApplyResources(this.linkLabel_DeviceLog, "linkLabel_DeviceLog");
			this.linkLabel_DeviceLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.linkLabel_DeviceLog.Name = "linkLabel_DeviceLog";
			this.linkLabel_DeviceLog.TabStop = true;
			// 
			// linkLabel_TargetDevices
			// 
			resources.ApplyResources(this.linkLabel_TargetDevices, "linkLabel_TargetDevices");
			this.linkLabel_TargetDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.linkLabel_TargetDevices.Name = "linkLabel_TargetDevices";
			this.linkLabel_TargetDevices.TabStop = true;
			// 
			// label_VerifyServerCert
			// 
			resources.ApplyResources(this.label_VerifyServerCert, "label_VerifyServerCert");
			this.label_VerifyServerCert.Name = "label_VerifyServerCert";
			// 
			// label_SSLTLS
			// 
			resources.ApplyResources(this.label_SSLTLS, "label_SSLTLS");
			this.label_SSLTLS.Name = "label_SSLTLS";
			// 
			// label_SmtpAuthMethod
			// 
			resources.ApplyResources(this.label_SmtpAuthMethod, "label_SmtpAuthMethod");
			this.label_SmtpAuthMethod.Name = "label_SmtpAuthMethod";
			// 
			// label_Port
			// 
			resources.ApplyResources(this.label_Port, "label_Port");
			this.label_Port.Name = "label_Port";
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			// 
			// label_SMTPAUTHAccountPass
			// 
			resources.ApplyResources(this.label_SMTPAUTHAccountPass, "label_SMTPAUTHAccountPass");
			this.label_SMTPAUTHAccountPass.Name = "label_SMTPAUTHAccountPass";
			// 
			// label_SMTPAUTHAccountName
			// 
			resources.ApplyResources(this.label_SMTPAUTHAccountName, "label_SMTPAUTHAccountName");
			this.label_SMTPAUTHAccountName.Name = "label_SMTPAUTHAccountName";
			// 
			// label_Title_VerifyServerCert
			// 
			resources.ApplyResources(this.label_Title_VerifyServerCert, "label_Title_VerifyServerCert");
			this.label_Title_VerifyServerCert.Name = "label_Title_VerifyServerCert";
			// 
			// label_Title_SSLTLS
			// 
			resources.ApplyResources(this.label_Title_SSLTLS, "label_Title_SSLTLS");
			this.label_Title_SSLTLS.Name = "label_Title_SSLTLS";
			// 
			// label_Title_SMTPAUTHAccountPass
			// 
			resources.ApplyResources(this.label_Title_SMTPAUTHAccountPass, "label_Title_SMTPAUTHAccountPass");
			this.label_Title_SMTPAUTHAccountPass.Name = "label_Title_SMTPAUTHAccountPass";
			// 
			// label_ServerName
			// 
			resources.ApplyResources(this.label_ServerName, "label_ServerName");
			this.label_ServerName.Name = "label_ServerName";
			// 
			// label_Title_SMTPAUTHAccountName
			// 
			resources.ApplyResources(this.label_Title_SMTPAUTHAccountName, "label_Title_SMTPAUTHAccountName");
			this.label_Title_SMTPAUTHAccountName.Name = "label_Title_SMTPAUTHAccountName";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label1_Summary_NtfFromAddress
			// 
			resources.ApplyResources(this.label1_Summary_NtfFromAddress, "label1_Summary_NtfFromAddress");
			this.label1_Summary_NtfFromAddress.Name = "label1_Summary_NtfFromAddress";
			// 
			// label_Profile_EmailTitle1
			// 
			resources.ApplyResources(this.label_Profile_EmailTitle1, "label_Profile_EmailTitle1");
			this.label_Profile_EmailTitle1.Name = "label_Profile_EmailTitle1";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// label_Summary_DeviceLog_FromAddress
			// 
			resources.ApplyResources(this.label_Summary_DeviceLog_FromAddress, "label_Summary_DeviceLog_FromAddress");
			this.label_Summary_DeviceLog_FromAddress.Name = "label_Summary_DeviceLog_FromAddress";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label_Summary_SendNotification
			// 
			resources.ApplyResources(this.label_Summary_SendNotification, "label_Summary_SendNotification");
			this.label_Summary_SendNotification.Name = "label_Summary_SendNotification";
			// 
			// label_Summary_SendLogs
			// 
			resources.ApplyResources(this.label_Summary_SendLogs, "label_Summary_SendLogs");
			this.label_Summary_SendLogs.Name = "label_Summary_SendLogs";
			// 
			// label27
			// 
			resources.ApplyResources(this.label27, "label27");
			this.label27.Name = "label27";
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label_MoniterdDevices
			// 
			resources.ApplyResources(this.label_MoniterdDevices, "label_MoniterdDevices");
			this.label_MoniterdDevices.Name = "label_MoniterdDevices";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label_SearchDevice
			// 
			resources.ApplyResources(this.label_SearchDevice, "label_SearchDevice");
			this.label_SearchDevice.Name = "label_SearchDevice";
			// 
			// label25
			// 
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			// 
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label_BG_TargetDevices
			// 
			resources.ApplyResources(this.label_BG_TargetDevices, "label_BG_TargetDevices");
			this.label_BG_TargetDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.label_BG_TargetDevices.Name = "label_BG_TargetDevices";
			// 
			// label_BG_DeviceLog
			// 
			resources.ApplyResources(this.label_BG_DeviceLog, "label_BG_DeviceLog");
			this.label_BG_DeviceLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.label_BG_DeviceLog.Name = "label_BG_DeviceLog";
			// 
			// label_BG_NTF
			// 
			resources.ApplyResources(this.label_BG_NTF, "label_BG_NTF");
			this.label_BG_NTF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.label_BG_NTF.Name = "label_BG_NTF";
			// 
			// label_BG_SMTP
			// 
			resources.ApplyResources(this.label_BG_SMTP, "label_BG_SMTP");
			this.label_BG_SMTP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.label_BG_SMTP.Name = "label_BG_SMTP";
			// 
			// label_BG_Other
			// 
			resources.ApplyResources(this.label_BG_Other, "label_BG_Other");
			this.label_BG_Other.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
			this.label_BG_Other.Name = "label_BG_Other";
			// 
			// groupBox_SeparationLine
			// 
			resources.ApplyResources(this.groupBox_SeparationLine, "groupBox_SeparationLine");
			this.groupBox_SeparationLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupBox_SeparationLine.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupBox_SeparationLine.Name = "groupBox_SeparationLine";
			this.groupBox_SeparationLine.TabStop = false;
			// 
			// UserControlSummary
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.groupBox_SeparationLine);
			this.Controls.Add(this.panel_SummaryContents);
			this.Controls.Add(this.toolStrip1);
			this.Name = "UserControlSummary";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel_SummaryContents.ResumeLayout(false);
			this.panel_SummaryContents.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Public so code outside this control can attach handlers to the import and export buttons
		/// and to the section links.
		/// </summary>
		public ToolStripButton toolStripButton_Import;
		private ToolStrip toolStrip1;
		public ToolStripButton toolStripButton_Export;
		private Panel panel_SummaryContents;
		private Label label_PasswordLock;
		private Label label_Title_PasswordLock;
		public LinkLabel linkLabel_Other;
		private Label label_ProfileNameTitle2;
		private Label label_Profile_ItemTitle2;
		private Label label_Profile_EmailTitle2;
		private Label label_Profile_ItemTitle1;
		private Label label_ProfileNameTitle1;
		private Label label_Summary_Format;
		private Label label5;
		private Label label1;
		public LinkLabel linkLabel_SMTPServerSetting;
		public LinkLabel linkLabel_Notification;
		public LinkLabel linkLabel_DeviceLog;
		public LinkLabel linkLabel_TargetDevices;
		private Label label_VerifyServerCert;
		private Label label_SSLTLS;
		private Label label_SmtpAuthMethod;
		private Label label_Port;
		private Label label20;
		private Label label_SMTPAUTHAccountPass;
		private Label label_SMTPAUTHAccountName;
		private Label label_Title_VerifyServerCert;
		private Label label_Title_SSLTLS;
		private Label label_Title_SMTPAUTHAccountPass;
		private Label label_ServerName;
		private Label label_Title_SMTPAUTHAccountName;
		private Label label19;
		private Label label18;
		private Label label13;
		private Label label10;
		private Label label1_Summary_NtfFromAddress;
		private Label label_Profile_EmailTitle1;
		private Label label9;
		private Label label_Summary_DeviceLog_FromAddress;
		private Label label6;
		private Label label_Summary_SendNotification;
		private Label label_Summary_SendLogs;
		private Label label27;
		private Label label21;
		private Label label7;
		private Label label_MoniterdDevices;
		private Label label3;
		private Label label_SearchDevice;
		private Label label25;
		private Label label23;
		private Label label22;
		private Label label4;
		private Label label2;
		private Label label_Summary_LogInf;
		private GroupBox groupBox_SeparationLine;
		private Label label_Null;
		private TextBox textBox_IPBroadcast;
		private TextBox textBox_AgentBroadcast;
		private TextBox textBox_IPUnicast;
		private TextBox textBox_Summary_Schedule;
		private TextBox textBox_Summary_ToAddress;
		private TextBox textBox_Summary_NtfProf1;
		private TextBox textBox_Summary_NotifyItem2;
		private TextBox textBox_Summary_NtfProf2;
		private TextBox textBox_Summary_NotifyItem1;
		private Label label_Profile_LanguageTitle1;
		private Label label_Profile_LanguageTitle2;
		private Label label_ProfileName2;
		private Label label_ProfileName1;
		private Label label_Profile_Language2;
		private Label label_Profile_Language1;
		private Label label_NTFPeriod;
		private Label label_NTFPeriodTitle2;
		private Label label_NTFPeriodTitle;
		private TextBox textBox_Schedule;
		private Label label8;
		private Label label_BG_TargetDevices;
		private Label label_BG_DeviceLog;
		private Label label_BG_NTF;
		private Label label_BG_SMTP;
		private Label label_BG_Other;
		private Label label_SnmpContextName;
		private Label label_SnmpAuthMethod;
		private Label label_Title_SnmpContextName;
		private Label label_Title_SnmpAuthMethod;
		public LinkLabel linkLabel_SnmpSetting;
		private Label label_SnmpUserName;
		private Label label_EnableV3;
		private Label label_EnableV1;
		private Label label_Title_CommunityName;
		private Label label_CommNameSet;
		private Label label_CommNameGet;
		private Label label_Title_SnmpUserName;
		private Label label_Title_EnableV3;
		private Label label_Title_CommNameSet;
		private Label label_Title_CommNameGet;
		private Label label_Title_EnableV1;
		private Label label_Title_SnmpTimeout;
		private Label label_BG_SNMP;
		private Label label_Title_SnmpTimeoutSeconds;
		private Label label_SnmpTimeout;
	}
}
