namespace BelriRo.Utils.Function.ConnectionErrorDevice
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using BelriRo.Utils.APPLib.ApplicationLog;
    using BelriRo.Utils.APPLib.Ini;
    using BelriRo.Utils.APPLib.MachineInfoManager;
    using BelriRo.Utils.CommonLib.Smtp;
    using BelriRo.Utils.CommonLib.Utility;

    /// <summary>
    /// To notification Connection error devices to system administrator. 
    /// </summary>
    public class ConnectionErrorDeviceResult
    {
        /// <summary>
        /// File output result.
        /// </summary>
        public FileUtil.FileState FileResult;

        /// <summary>
        /// Notify Connection Error Device result.
        /// </summary>
        public Dictionary<string, SmtpWrapperResult> SmtpResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionErrorDeviceResult"/> class.
        /// </summary>
        public ConnectionErrorDeviceResult()
        {
            // Defaults mean "nothing went wrong" so early returns before file or mail work still
            // report success for those steps.
            this.FileResult = FileUtil.FileState.NoError;
            this.SmtpResult = new Dictionary<string, SmtpWrapperResult>();
        }
    }

    /// <summary>
    /// To notification Connection error devices to system administrator. 
    /// </summary>
    public static class ConnectionErrorDevice
    {
        #region Const Values

        /// <summary>
        /// The FormatString of DateTime.
        /// </summary>
        private const string DateFormatString = "ddd MMM dd HH:mm:ss yyyy";

        /// <summary>
        /// The FileName of ErrorDevice.
        /// </summary>
        private const string FileNameErrorDevice = "ConnectionErrorDevices.csv";

        /// <summary>
        /// The SubjectMail of ErrorDevice.
        /// </summary>
        private const string MailTitleErrorDevice = "ConnectionErrorDevicesList";
        #endregion

        #region Set File Name,Columns and Rows

        /// <summary>
        /// Output file path.
        /// </summary>
        /// <returns> attached file name.</returns>
        private static string GetAttachedFileName()
        {
            return AppInfo.UserFolder + "\\" + FileNameErrorDevice;
        }

        #endregion

        /// <summary>
        /// To notification Connection error devices to system administrator.
        /// </summary>
        /// <param name="config">
        /// To read configuration file setting.
        /// </param>
        /// <returns> completed list.</returns>
        public static Tuple<ConnectionErrorDeviceResult,List<MachineData>> ConnectionErrorDeviceMain(ConfigurationControl config)
        {
            var result = new ConnectionErrorDeviceResult();
            // Without a sender or any recipient nothing is written or sent and no device is marked
            // as notified.
            if (config.SectionConnectionErrorDevice.EmailFrom.Length == 0)
            {
                ApplicationLogger.Error(LogCategory.ConnectionErrorDevice, "Can't send email because of not setting \"From\" E-mail setting.");
                return new Tuple<ConnectionErrorDeviceResult, List<MachineData>>(result, new List<MachineData>());
            }

            if (!config.SectionConnectionErrorDevice.EmailTo.Any())
            {
                ApplicationLogger.Error(LogCategory.ConnectionErrorDevice, "Can't send email because of not setting \"To\" E-mail setting.");
                return new Tuple<ConnectionErrorDeviceResult, List<MachineData>>(result, new List<MachineData>());
            }

            // To get Connection error device.
            var deviceList = MachineBasicInfoManager.Instance.GetAll();
            var listDevice = GetConnectionErrorData(deviceList, config.SectionConnectionErrorDevice.ConnectionErrorDurationDay);
            if (listDevice.Count > 0)
            {
                // Is send target device?
                if (listDevice.Any(x => x.SendConnectionError == false))
                {
                    result.FileResult = CreateConnectionErrorFile(listDevice);
                    if (result.FileResult != FileUtil.FileState.NoError)
                    {
                        ApplicationLogger.Error(LogCategory.ConnectionErrorDevice, "Create ConnectionErrorDevices.csv file failed.");
                        return new Tuple<ConnectionErrorDeviceResult, List<MachineData>>(result, new List<MachineData>());
                    }

                    // Devices are marked as notified even if some or all mails fail; only a file
                    // write failure stops the marking.
                    result.SmtpResult = SendEmail(config);

                    // job update.
                    listDevice.ForEach(x => x.SendConnectionError = true);
                    // Only this path returns devices; callers get an empty list whenever nothing
                    // was marked.
                    return new Tuple<ConnectionErrorDeviceResult, List<MachineData>>(result, listDevice);
                }
            }

            return new Tuple<ConnectionErrorDeviceResult, List<MachineData>>(result, new List<MachineData>());
        }

        /// <summary>
        /// To notification Connection error devices to system administrator.
        /// </summary>
        /// <param name="config">
        /// To read configuration file setting.
        /// </param>
        /// <returns> notify result.</returns>
        private static Dictionary<string, SmtpWrapperResult> SendEmail(ConfigurationControl config)
        {
            var smtpResultDic = new Dictionary<string, SmtpWrapperResult>();

            // To send connection error device of csv file at to email by smtp protocol.
            foreach (var mailTo in config.SectionConnectionErrorDevice.EmailTo)
            {
                var resultData = EmailUtil.DoSend(MailTitleErrorDevice, string.Empty, config.SectionConnectionErrorDevice.EmailFrom, mailTo, DeviceStatusEmailLanguage.English, config, GetAttachedFileName());
                var smtpResultStr = string.Format("Sending email [{0}]: {1} To: {2}", MailTitleErrorDevice, resultData.Item1.ToLoggerString(), mailTo);
                if (resultData.Item1 == SmtpWrapperResult.Success)
                {
                    ApplicationLogger.Inform(LogCategory.ConnectionErrorDevice, smtpResultStr + " success.");
                }
                else
                {
                    ApplicationLogger.Error(LogCategory.ConnectionErrorDevice, smtpResultStr);
                }

                // Add throws if the same address appears twice in EmailTo.
                smtpResultDic.Add(mailTo, resultData.Item1);
            }

            return smtpResultDic;
        }

        /// <summary>
        /// To choose list of connection error devices.
        /// </summary>
        /// <param name="mainList">
        /// List of all devices.
        /// </param>
        /// <param name="durationDay">
        /// connection duration day.
        /// </param>
        /// <returns> list of connection error devices.</returns>
        private static List<MachineData> GetConnectionErrorData(List<MachineData> mainList, int durationDay)
        {
            var errorDeviceList = new List<MachineData>();

            foreach (var eachDevice in mainList)
            {
                // Choose monitoring devices
                if (eachDevice.Discovered == false || eachDevice.MonitorSelected == false)
                {
                    continue;
                }

                // day = connectionErrorDurationDay,foundId = Connected=False
                var daysSinceUpdate = Math.Floor((DateTime.Now - eachDevice.LastUpdateDate.DateTime).TotalDays);
                if (eachDevice.Connected == false && daysSinceUpdate >= durationDay)
                {
                    errorDeviceList.Add(eachDevice);
                }
            }

            // Oldest last-update first, so devices offline longest head the file.
            errorDeviceList.Sort((x, y) => x.LastUpdateDate.CompareTo(y.LastUpdateDate));
            return errorDeviceList;
        }
        
        /// <summary>
        /// To output file.
        /// </summary>
        /// <param name="listDevice">
        /// type of device list.
        /// </param>
        /// <returns> file write result.</returns>
        private static FileUtil.FileState CreateConnectionErrorFile(List<MachineData> listDevice)
        {
            // Row count of data.
            var rows = new List<string>();
            foreach (var device in listDevice)
            {
                rows.Add(GetSingleDeviceData(device));
            }

            // The header order comes from the FileColumnErrorDevice enum and must stay in the same
            // order as the fields in GetSingleDeviceData.
            var writeData = GetFileColumnHeader() + "\n" + string.Join("\n", rows);
            // Written in the system's default ANSI code page, so characters outside it may not
            // survive.
            return FileUtil.FileWrite(GetAttachedFileName(), writeData, Encoding.Default);
        }

        /// <summary>
        /// Set column header of file.
        /// </summary>
        /// <returns> column header collection.</returns>
        private static string GetFileColumnHeader()
        {
            var fileColumnHeader = new List<string>();

            foreach (FileColumnErrorDevice eachDevice in Enum.GetValues(typeof(FileColumnErrorDevice)))
            {
                fileColumnHeader.Add(eachDevice.GetDescription(false));
            }

            return string.Join(",", fileColumnHeader);
        }

        /// <summary>
        /// Set each device data.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <returns> data row.</returns>
        private static string GetSingleDeviceData(MachineData device)
        {
            var dataCollection = new List<string>
                                     {
                                         device.Ip, 
                                         device.ModelName, 
                                         device.NodeName, 
                                         device.Serial, 
                                         device.MacAddress.Replace("-", ":"), 
                                         device.Location, 
                                         device.Contact,
                                         device.Discovered ? device.ChangeDateFormat(device.LastUpdateDate, DateFormatString) : "-", 
                                         device.Discovered ? device.ChangeDateFormat(device.InitialDiscoveryDate, DateFormatString) : "-"
                                     };

            // Every field is wrapped in double quotes so commas inside values do not split
            // columns.
            return string.Join(",", dataCollection.Select(ManagerUtils.AddDoubleQuotes));
        }
    }
    #region EnumHelper class
    /// <summary>
    /// The enum helper.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Extended method of enum acquisition description attribute.
        /// </summary>
        /// <param name="value">
        /// The enum value.
        /// </param>
        /// <param name="isTop">
        /// Boolean to confirm top attribute.
        /// </param>
        /// <returns> Return description text.</returns>
        public static string GetDescription(this Enum value, bool isTop = false)
        {
            string str = string.Empty;
            Type type = value.GetType();
            DescriptionAttribute attribute = null;
            // With isTop the description of the enum type itself is read; otherwise that of the
            // member, and an empty string is returned when none is found.
            if (isTop)
            {
                attribute =
                    Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute)) as DescriptionAttribute;
            }
            else
            {
                string name = Enum.GetName(type, value);
                if (name != null)
                {
                    FieldInfo field = type.GetField(name);
                    if (field != null)
                    {
                        attribute =
                            Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute), false) as
                            DescriptionAttribute;
                    }
                }
            }

            if (attribute != null && !string.IsNullOrEmpty(attribute.Description))
            {
                str = attribute.Description;
            }

            return str;
        }
    } 
    #endregion
}
