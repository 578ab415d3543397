using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Library.Network.Snmp;

namespace BelriRo.Utils.CommonLib.SNMP
{
    /// <summary>
    /// Reads MIB values of one device at a time through SnmpManager. The settings choose the
    /// protocol: SNMPv3 when it is enabled, otherwise SNMPv1 with the read community.
    /// </summary>
    public class SnmpWrapper
    {
        private readonly SnmpConfig _config;
        private readonly int _timeout;
        private readonly int _retry;

        /// <summary>
        /// Reads with the given settings and patience.
        /// </summary>
        /// <param name="config">SNMP settings; SnmpPort is the device's port.</param>
        /// <param name="timeout">Milliseconds to wait for each answer.</param>
        /// <param name="retry">Times a request is sent again when no answer comes.</param>
        public SnmpWrapper(SnmpConfig config, int timeout, int retry)
        {
            _config = config ?? new SnmpConfig { Snmpv1Enable = true };
            _timeout = timeout;
            _retry = retry;
        }

        /// <summary>
        /// Gets one OID. Item1 is (int)Item2.Error: 0 for a value, ConnectionError when the device
        /// does not answer, the SNMP error-status or exception (NoSuchObject, ...) when it answers
        /// without one, Initialize when its answer cannot be used (undecodable, or an SNMPv3 report
        /// such as an unknown user). Item3 tells why there is no value.
        /// </summary>
        /// <param name="ip">Address or host name of the device.</param>
        /// <param name="oid">OID to read.</param>
        /// <param name="tryCount">Requests made at most while the device answers without a usable
        /// answer; a device that does not answer at all is not asked again here.</param>
        /// <param name="interval">Milliseconds to wait before each further request.</param>
        public Task<Tuple<int, MibValue, string>> GetData(string ip, string oid, int tryCount, int interval = 0)
        {
            return Task.Run(() =>
            {
                var value = new MibValue(oid);
                var message = string.Empty;
                for (var i = 0; i < Math.Max(1, tryCount); i++)
                {
                    if (i > 0 && interval > 0)
                    {
                        Thread.Sleep(interval);
                    }

                    using (var manager = CreateManager(ip))
                    {
                        manager.OidMessClear();
                        manager.AddRequestOid(oid);
                        var ret = manager.Load();
                        message = Describe(ret, ip);
                        if (ret == SnmpManager.ErrTimeout)
                        {
                            value.Error = MibConnectResult.ConnectionError;
                            break;
                        }

                        if (ret != SnmpManager.ErrNone)
                        {
                            value.Error = MibConnectResult.Initialize;
                            continue;
                        }

                        SetAnswer(value, manager.GetErrorStatus(), manager.GetResponseOid(0));
                        message = value.Error == MibConnectResult.Success ? string.Empty : $"{ip}: {oid}: {value.Error}";
                        break;
                    }
                }

                return new Tuple<int, MibValue, string>((int)value.Error, value, message);
            });
        }

        /// <summary>
        /// Walks the subtree under oid with GetNext. Item1 is 0 with every value found (none for an
        /// empty subtree), or -1 with the values read before a request failed or the device stopped
        /// answering.
        /// </summary>
        /// <param name="ip">Address or host name of the device.</param>
        /// <param name="oid">Root of the subtree.</param>
        /// <param name="tryCount">Walks made at most while the device answers without a usable
        /// answer.</param>
        public Task<Tuple<int, List<MibValue>>> GetTreeData(string ip, string oid, int tryCount)
        {
            return Task.Run(() =>
            {
                var values = new List<MibValue>();
                for (var i = 0; i < Math.Max(1, tryCount); i++)
                {
                    using (var manager = CreateManager(ip))
                    {
                        var found = new List<OidData>();
                        var ret = manager.Walk(oid, found);
                        values = found.Select(x =>
                        {
                            var value = new MibValue(x.Oid);
                            SetAnswer(value, 0, x);
                            return value;
                        }).ToList();
                        if (ret == SnmpManager.ErrNone && manager.GetErrorStatus() == 0)
                        {
                            return new Tuple<int, List<MibValue>>(0, values);
                        }

                        if (ret == SnmpManager.ErrTimeout)
                        {
                            break;
                        }
                    }
                }

                return new Tuple<int, List<MibValue>>(-1, values);
            });
        }

        private SnmpManager CreateManager(string ip)
        {
            var manager = new SnmpManager
            {
                IpAddress = ip,
                Port = _config.SnmpPort,
                Timeout = _timeout,
                Retry = _retry,
                AsyncCallback = false
            };

            if (_config.Snmpv3Enable)
            {
                manager.SetVer(SnmpBase.Ver3);
                manager.SetV3AuthProto(_config.V3AuthProto);
                manager.SetV3PrivacyProto(_config.V3PrivacyProto);
                if (_config.KeyType == SnmpConfig.SnmpV3KeyType.BinaryKey)
                {
                    manager.SetV3LocalizedAuthKey(_config.AuthenticationBinaryKey);
                    manager.SetV3LocalizedPrivacyKey(_config.PrivacyBinaryKey);
                    manager.SetV3AuthPassword(string.Empty);
                    manager.SetV3PrivacyPassword(string.Empty);
                }
                else
                {
                    manager.SetV3AuthPassword(_config.AuthenticationPassword);
                    manager.SetV3PrivacyPassword(_config.PrivacyPassword);
                }

                manager.SetV3UserName(_config.UserName);
                manager.SetV3ContextName(_config.ContextName);
                // Authentication, privacy and reportable.
                manager.SetV3GlobalDataMsgFlag(0x07);
            }
            else
            {
                manager.SetVer(SnmpBase.Ver1);
                manager.SetReadCommunity(_config.ReadCommunity);
            }

            return manager;
        }

        /// <summary>
        /// Fills value from one binding of an answer whose error-status is errorStatus.
        /// </summary>
        private static void SetAnswer(MibValue value, int errorStatus, OidData data)
        {
            if (errorStatus != 0)
            {
                value.Error = (MibConnectResult)errorStatus;
                return;
            }

            if (data == null)
            {
                value.Error = MibConnectResult.Initialize;
                return;
            }

            value.Oid = data.Oid;
            switch (data.MessType)
            {
                case SnmpBase.NoSuchObject:
                    value.Error = MibConnectResult.NoSuchObject;
                    return;
                case SnmpBase.NoSuchInstance:
                    value.Error = MibConnectResult.NoSuchInstance;
                    return;
                case SnmpBase.EndOfMibView:
                    value.Error = MibConnectResult.EndofMibView;
                    return;
            }

            switch ((DataTypes)data.MessType)
            {
                case DataTypes.SNMP_STRING:
                case DataTypes.IPADDR:
                    value.Value = data.Ostring ?? string.Empty;
                    value.HexString = data.OstringByte == null
                        ? string.Empty
                        : BitConverter.ToString(data.OstringByte).Replace("-", string.Empty);
                    break;
                case DataTypes.SNMP_OID:
                    value.Value = data.Ostring ?? string.Empty;
                    break;
                case DataTypes.INTEGER:
                case DataTypes.COUNTER:
                case DataTypes.GAUGE:
                case DataTypes.TIMETICKS:
                case DataTypes.COUNTER64:
                    value.Value = data.Integer.ToString();
                    break;
                default:
                    value.Value = data.Ostring ?? string.Empty;
                    break;
            }

            value.Error = MibConnectResult.Success;
        }

        private static string Describe(int ret, string ip)
        {
            switch (ret)
            {
                case SnmpManager.ErrNone:
                    return string.Empty;
                case SnmpManager.ErrTimeout:
                    return $"{ip}: no answer.";
                case SnmpManager.ErrReport:
                    return $"{ip}: the agent refused the request (SNMPv3 report).";
                case SnmpManager.ErrKey:
                    return $"{ip}: no key can be made from the SNMPv3 settings.";
                case SnmpManager.ErrEncode:
                    return $"{ip}: the request cannot be encoded.";
                default:
                    return $"{ip}: the answer cannot be decoded.";
            }
        }
    }
}
