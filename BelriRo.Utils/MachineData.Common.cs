/*
 * Holds one discovered or manually added printer: identity, connection and status fields, plus
 * dates for when it was added, first discovered and last updated. MachineId is computed from
 * whichever identity fields are filled, so it changes as Serial, ModelName, Ip, MacAddress or
 * AddModelName change. The class can render itself as a debug text dump or as a CSV row whose
 * column order matches GetCsvHeader. Default DateTimeOffset values are treated as "not set" and
 * written as empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;

// ReSharper disable once CheckNamespace
namespace BelriRo.Utils
{
    [Serializable]
    public partial class MachineData
    {
        /// <summary>
        /// The string fields start empty rather than null, so the MachineId checks and the CSV
        /// output work on a freshly created object.
        /// </summary>
        private CommunicationType _communicationType = CommunicationType.Unknown;
        private DeviceMaker _deviceMaker = DeviceMaker.Other;
        private string _modelName = string.Empty;
        private string _serial = string.Empty;
        private bool _connected;

        //部門管理
        private ModelType _modeltype = ModelType.Unknown;
        private string _location = string.Empty;
        private string _contact = string.Empty;

        //定期取得情報
        private bool _discovered;
        private DateTimeOffset _addDeviceDate;
        private DateTimeOffset _initialDiscoveryDate;
        private DateTimeOffset _lastUpdateDate;
        private bool _sendConnectionError;

        //設定内容
        private CharsetRfc3808 _charsetRfc;

        //ステータス
        private string _ustatusCode = string.Empty;
        private string _statusString = string.Empty;

        private string _brInfoMaintenanceHexString =
            string.Empty; // ReSharper disable NotAccessedField.Local (MENTE)で使うので参照されてないとは言わせない

        private string _currentLocalization = string.Empty;
        private string _locationHex = string.Empty;
        private string _contactHex = string.Empty;
        private DeviceStatusColor _deviceStatusColor;

        // ReSharper restore NotAccessedField.Local (MENTE)で使うので参照されてないとは言わせない

        public string MachineId
        {
            // Precedence runs Serial/ModelName, then Ip, then MacAddress, then AddModelName, then
            // two empty strings. If only ModelName is set, for example "X" with Serial "", the
            // first branch still runs with the empty Serial. A null Serial or ModelName compares
            // unequal to string.Empty and so also selects the first branch. The value is
            // recomputed on every read and is never stored.
            get
            {
                if (Serial != string.Empty || ModelName != string.Empty)
                {
                    return CommonUtil.MakeMachineId(Serial, ModelName);
                }
                // Without a serial or model name, the IP plus the AddDeviceType name identifies
                // the device, so the same IP added by two different add types yields two different
                // ids.
                if (Ip != string.Empty)
                {
                    return CommonUtil.MakeMachineId(Ip, AddDeviceType.ToString());
                }
                return MacAddress != string.Empty
                    ? CommonUtil.MakeMachineId(MacAddress, AddDeviceType.ToString())
                    : AddModelName != string.Empty
                        ? CommonUtil.MakeMachineId(AddModelName, AddDeviceType.ToString())
                        : CommonUtil.MakeMachineId(string.Empty, string.Empty);
            }
        }

        public bool Discovered
        {
            get { return _discovered; }
            set { _discovered = value; }
        }

        public CommunicationType CommunicationType
        {
            get { return _communicationType; }
            set { _communicationType = value; }
        }

        public DeviceMaker DeviceMaker
        {
            get { return _deviceMaker; }
            set { _deviceMaker = value; }
        }

        public string ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }

        public string Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        public ModelType ModelType
        {
            get { return _modeltype; }
            set { _modeltype = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        public DateTimeOffset AddDeviceDate
        {
            get { return _addDeviceDate; }
            set { _addDeviceDate = value; }
        }


        public DateTimeOffset InitialDiscoveryDate
        {
            get { return _initialDiscoveryDate; }
            set { _initialDiscoveryDate = value; }
        }

        public DateTimeOffset LastUpdateDate
        {
            get { return _lastUpdateDate; }
            set { _lastUpdateDate = value; }
        }

        public bool SendConnectionError
        {
            get { return _sendConnectionError; }
            set { _sendConnectionError = value; }
        }

        public CharsetRfc3808 CharsetRfc
        {
            get { return _charsetRfc; }
            set { _charsetRfc = value; }
        }

        public string UstatusCode
        {
            get { return _ustatusCode; }
            set { _ustatusCode = value; }
        }

        public string StatusString
        {
            get { return _statusString; }
            set { _statusString = value; }
        }

        public string BrInfoMaintenanceHexString
        {
            get { return _brInfoMaintenanceHexString; }
            set { _brInfoMaintenanceHexString = value; }
        }

        public string CurrentLocalization
        {
            get
            {
                return _currentLocalization;
            }

            set
            {
                _currentLocalization = value;
            }
        }

        public string LocationHex
        {
            get
            {
                return _locationHex;
            }

            set
            {
                _locationHex = value;
            }
        }

        public string ContactHex
        {
            get
            {
                return _contactHex;
            }

            set
            {
                _contactHex = value;
            }
        }

        public DeviceStatusColor DeviceStatusColor
        {
            get { return _deviceStatusColor; }
            set { _deviceStatusColor = value; }
        }

        /// <summary>
        /// These auto-properties default to empty so that MachineId's fallback chain sees "not set"
        /// rather than null.
        /// </summary>
        public string Ip { get; set; } = string.Empty;

        public string MacAddress { get; set; } = string.Empty;

        public string NodeName { get; set; } = string.Empty;

        public string PortName { get; set; } = string.Empty;

        private bool _monitorSelected;

        public bool MonitorSelected
        {
            get { return _monitorSelected; }
            set
            {
                _monitorSelected = value;
            }
        }

        public string AddModelName { get; set; } = string.Empty;

        private AddDeviceType _addDeviceType;

        public AddDeviceType AddDeviceType
        {
            get { return _addDeviceType; }
            set { _addDeviceType = value; }
        }


        /// <summary>
        /// A default DateTimeOffset is treated as "no date" and gives an empty string. Any other
        /// value is formatted with en-US format info, so month and day names come out in English
        /// whatever the current culture is.
        /// </summary>
        public string ChangeDateFormat(DateTimeOffset dateTime, string formatString)
        {
            var provider = System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat;
            return dateTime.CompareTo(new DateTimeOffset()) == 0 ? string.Empty : dateTime.ToString(formatString, provider);
        }

        /// <summary>
        /// This debug dump prints a subset of the properties, without ModelType, CharsetRfc,
        /// AddModelName or DeviceStatusColor. Unlike ToCsvValue, it does not blank default dates,
        /// and it formats them with the current culture.
        /// </summary>
        public override string ToString()
        {
            return "MachineId:" + MachineId + Environment.NewLine
                + "CommunicationType:" + CommunicationType + Environment.NewLine
                + "DeviceMaker:" + DeviceMaker + Environment.NewLine
                + "ModelName:" + ModelName + Environment.NewLine
                + "Serial:" + Serial + Environment.NewLine
                + "Connected:" + Connected + Environment.NewLine
                + "Location:" + Location + Environment.NewLine
                + "Contact:" + Contact + Environment.NewLine
                + "Discovered:" + Discovered + Environment.NewLine
                + "UstatusCode:" + UstatusCode + Environment.NewLine
                + "StatusString:" + StatusString + Environment.NewLine
                + "BrInfoMaintenanceHexString:" + BrInfoMaintenanceHexString + Environment.NewLine
                + "Ip:" + Ip + Environment.NewLine
                + "MacAddress:" + MacAddress + Environment.NewLine
                + "NodeName:" + NodeName + Environment.NewLine
                + "PortName:" + PortName + Environment.NewLine
                + "MonitorSelected:" + MonitorSelected + Environment.NewLine
                + "AddDeviceDate:" + AddDeviceDate + Environment.NewLine
                + "InitialDiscoveryDate:" + InitialDiscoveryDate + Environment.NewLine
                + "LastUpdateDate:" + LastUpdateDate + Environment.NewLine
                + "SendConnectionError:" + SendConnectionError;
        }

        /////////////////////////////////////////////////////////////////////
        // CSV対応
        /////////////////////////////////////////////////////////////////////
        #region CSV対応

        public static string GetCsvHeader()
        {
            // Column order must match ToCsvValue position by position; both lists currently hold
            // 24 entries. A new column has to be added at the same index in both, or every later
            // value shifts under the wrong header. Header names are joined without passing through
            // AddDoubleQuotes.
            var list = new List<string>
            {
                "MachineId",
                "CommunicationType",
                "DeviceMaker",
                "NodeName",
                "ModelName",
                "Ip",
                "Serial",
                "MacAddress",
                "Location",
                "Contact",
                "UstatusCode",
                "StatusString",
                "BrInfoMaintenanceHexString",
                "Connected",
                "MonitorSelected",
                "Discovered",
                "AddDeviceDate",
                "InitialDiscoveryDate",
                "LastUpdateDate",
                "SendConnectionError",
                "PortName",
                "CharsetRfc",
                "AddModelName",
                "DeviceStatusColor"
            };
            return string.Join(",", list);
        }

        public string ToCsvValue()
        {
            // The ?? "" guards turn null strings into empty cells. Enums and bools are written by
            // name through interpolation.
            var list = new List<string>()
            {
                MachineId ?? "",
                $"{CommunicationType}",
                $"{DeviceMaker}",
                NodeName ?? "",
                ModelName ?? "",
                Ip ?? "",
                Serial ?? "",
                MacAddress.Replace("-", ":") ?? "",
                Location ?? "",
                Contact ?? "",
                UstatusCode ?? "",
                StatusString ?? "",
                BrInfoMaintenanceHexString ?? "",
                $"{Connected}",
                $"{MonitorSelected}",
                $"{Discovered}",
                AddDeviceDate.CompareTo(new DateTimeOffset()) == 0 ? string.Empty : $"{AddDeviceDate}",
                InitialDiscoveryDate.CompareTo(new DateTimeOffset()) == 0 ? string.Empty : $"{InitialDiscoveryDate}",
                LastUpdateDate.CompareTo(new DateTimeOffset()) == 0 ? string.Empty : $"{LastUpdateDate}",
                $"{SendConnectionError}",
                PortName ?? "",
                $"{CharsetRfc}",
                AddModelName ?? "",
                $"{DeviceStatusColor}"
            };
            // Each value passes through ManagerUtils.AddDoubleQuotes before being joined with
            // commas.
            return string.Join(",",
                list.Select(ManagerUtils.AddDoubleQuotes).ToList());
        }

        #endregion

        /////////////////////////////////////////////////////////////////////
        // CSV対応
        /////////////////////////////////////////////////////////////////////
    }
}
