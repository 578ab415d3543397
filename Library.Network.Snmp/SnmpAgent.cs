/*
 * Runs an SNMP agent over UDP that answers Get, GetNext, GetBulk and Set requests by calling
 * delegates the host supplies for each OID. AsyncStart validates the handlers and settings, binds
 * the socket, loads SNMPv3 keys into the shared SnmpBase, and starts an asynchronous receive.
 * ReceiveCallback handles one datagram at a time: Decode fills the Rcv* fields of _snmp, community
 * strings or the V3Check chain decide whether to answer, and an action method rewrites the varbind
 * list in place. SnmpSendInit and Send then encode and return that list. Every packet reuses the
 * one SnmpBase instance under a lock on the socket, and the receive is re-armed after each
 * datagram.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Library.Network.Snmp
{
    public class SnmpAgent : IDisposable
    {
        /// <summary>
        /// Returns the value for an exact OID, or null when the OID does not exist. GetAction and
        /// GetBulk treat null as not found, and for v2c/v3 it also probes with this delegate to
        /// pick between NoSuchObject and NoSuchInstance.
        /// </summary>
        public delegate OidData Get(string id, string oid, string ip, string mac);

        /// <summary>
        /// Returns the first entry after the given OID with its own Oid filled in, or null at the
        /// end of the MIB. A thrown exception is treated the same as null.
        /// </summary>
        public delegate OidData GetNext(string id, string oid, string ip, string mac);

        /// <summary>
        /// Called twice per Set request. It is called with write false to check each varbind, and
        /// with write true to commit them only if every check passed. Its return value is used as
        /// an SNMP error status, where SnmpBase.SnmpErrNoError means success.
        /// </summary>
        public delegate int Set(string id, OidData data, bool write);

        public enum SnmpAgentStartError
        {
            NoError,
            NoFunc,
            InvalidIpAddress,
            InvalidSnmpv3Setting,
            InvalidSnmpSetting
        }

        public enum SnmpAgentStatus
        {
            Online,
            Offline
        }

        /// <summary>
        /// Holds all encode and decode state, both the received Rcv* fields and the outgoing reply
        /// fields. It is reused for every packet, so it must only be touched while the socket lock
        /// is held.
        /// </summary>
        private readonly SnmpBase _snmp = new SnmpBase();
        private UdpClient _snmpAgentUdp;
        /// <summary>
        /// Supplies the SNMPv3 engine time in whole seconds since AsyncStart enabled v3.
        /// </summary>
        private readonly Stopwatch _sw = new Stopwatch();

        private SnmpConfig _config;
        /// <summary>
        /// When the bind address equals this text, the socket listens on every interface instead of
        /// one address.
        /// </summary>
        private const string AllInterfaces = "ALL";
        private string _mibDbId;
        /// <summary>
        /// Holds the bind address, or a DNS name until AsyncStart replaces it with the resolved
        /// IPv4 text. It is also passed to the Get and GetNext handlers as their ip argument.
        /// </summary>
        private string _srcIpAddress;
        private string _srcMacAddress = string.Empty;

        /// <summary>
        /// These counters go up once for each v3 request that V3Check rejects for the matching
        /// reason. The new value is sent back as a Counter32 in the Report, and the counts last for
        /// the life of this instance.
        /// </summary>
        private int _usmStatsUnknownEngineIDs;
        private int _usmStatsNotInTimeWindows;
        private int _usmStatsWrongDigests;
        private int _usmStatsUnknownUserNames;
        private int _usmStatsUnsupportedSecLevels;
        
        /// <summary>
        /// Defaults to Online because that is the first enum member, so requests are answered as
        /// soon as AsyncStart succeeds unless SetStatus switches the agent off.
        /// </summary>
        private SnmpAgentStatus _status;

        public Get GetFunc;
        public GetNext GetNextFunc;
        public Set SetFunc;

        /// <summary>
        /// Builds a config holding only the communities and port. Whether v1 or v3 is enabled
        /// depends on SnmpConfig's defaults, and AsyncStart refuses to start if both are off.
        /// </summary>
        public SnmpAgent(string ip, string readCommunity, string writeCommunity,
            int port = 161)
        {
            _config = new SnmpConfig
            {
                WriteCommunity = writeCommunity,
                ReadCommunity = readCommunity,
                SnmpPort = port
            };

            _srcIpAddress = ip;
        }

        public SnmpAgent(string ip, SnmpConfig config)
        {
            _config = config;

            _srcIpAddress = ip;
        }

        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        public void Dispose()
        {
            // The socket only exists after AsyncStart, so disposing an agent that never started
            // does nothing.
            if (_snmpAgentUdp == null)
                return;
            // Takes the same lock as ReceiveCallback, so the socket is not closed while a datagram
            // is being handled.
            lock (_snmpAgentUdp)
            {
                try
                {
                    Dispose(true);
                }
                finally
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:Disposable fields should be disposed.")]
        void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closing the socket makes the pending receive complete with an exception. Because
                // Client is then null, ReceiveCallback's finally block does not re-arm, and the
                // receive loop stops.
                _snmpAgentUdp?.Close();
            }
        }

        ~SnmpAgent()
        {
            Dispose(false);
        }

        public SnmpAgentStartError AsyncStart()
        {
            // All three handlers must be set before starting, because the dispatch code calls them
            // without null checks.
            if (GetFunc == null || GetNextFunc == null || SetFunc == null)
                return SnmpAgentStartError.NoFunc;

            // Snmpv1Enable controls community access for both v1 and v2c packets.
            if (!_config.Snmpv1Enable && !_config.Snmpv3Enable)
                return SnmpAgentStartError.InvalidSnmpSetting;

            if (_srcIpAddress == AllInterfaces)
            {
                _snmpAgentUdp = new UdpClient(_config.SnmpPort);
            }
            else
            {
                // A name that does not parse as an address is resolved through DNS, and only the
                // first IPv4 result is used. The resolved text is stored back so the rebind path
                // in ReceiveCallback can parse it with IPAddress.Parse.
                if (!IPAddress.TryParse(_srcIpAddress, out IPAddress address))
                {
                    try
                    {
                        address = Dns.GetHostEntry(_srcIpAddress).AddressList
                            .FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
                    }
                    catch (SocketException)
                    {
                        return SnmpAgentStartError.InvalidIpAddress;
                    }
                    if (address == null)
                        return SnmpAgentStartError.InvalidIpAddress;
                    _srcIpAddress = address.ToString();
                }

                try
                {
                    var ep = new IPEndPoint(address, _config.SnmpPort);
                    // Any bind failure, such as an address not on this host or a port already in
                    // use, is reported as InvalidIpAddress.
                    _snmpAgentUdp = new UdpClient(ep);
                }
                catch (Exception)
                {
                    return SnmpAgentStartError.InvalidIpAddress;
                }
            }

            if (_config.Snmpv3Enable)
            {
                // The engine time sent in v3 replies is counted from this point.
                _sw.Start();

                Buffer.BlockCopy(_config.EngineId, 0, _snmp.V3AuthEngineId, 0, _config.EngineId.Length);
                _snmp.V3AuthProto = _config.V3AuthProto;
                _snmp.V3PrivacyProto = _config.V3PrivacyProto;
                _snmp.V3ContextName.SetString(_config.ContextName);
                _snmp.V3UserName.SetString(_config.UserName);

                // Password keys are turned into localized keys by V3Util.GenerateKeyedHash. A
                // nonzero result closes the new socket and rejects the start.
                if (_config.KeyType == SnmpConfig.SnmpV3KeyType.Password ||
                    _config.KeyType == SnmpConfig.SnmpV3KeyType.Undefine)
                {
                    _snmp.V3AuthPassword = _config.AuthenticationPassword;
                    _snmp.V3PrivacyPassword = _config.PrivacyPassword;
                    if (V3Util.GenerateKeyedHash(_snmp) != 0)
                    {
                        _snmpAgentUdp.Close();
                        return SnmpAgentStartError.InvalidSnmpv3Setting;
                    }
                }
                else if (_config.KeyType == SnmpConfig.SnmpV3KeyType.BinaryKey)
                {
                    // A binary auth key must match its protocol length: 16 bytes for MD5 or 20 for
                    // SHA1. Any other combination turns v3 off in the config, closes the socket,
                    // and fails.
                    if ((_config.V3AuthProto == SnmpConfig.ProtoAuthmd5 &&
                         _config.AuthenticationBinaryKey.Length == 16) ||
                        (_config.V3AuthProto == SnmpConfig.ProtoAuthsha1 &&
                         _config.AuthenticationBinaryKey.Length == 20))
                    {
                        Buffer.BlockCopy(_config.AuthenticationBinaryKey, 0, _snmp.V3LocalizedAuthKey, 0,
                            _config.AuthenticationBinaryKey.Length);
                    }
                    else
                    {
                        _config.Snmpv3Enable = false;
                        _snmpAgentUdp.Close();
                        return SnmpAgentStartError.InvalidSnmpv3Setting;
                    }

                    // A binary privacy key is accepted only with 16 bytes for ProtoDES or 20 bytes
                    // for ProtoAes.
                    if ((_config.V3PrivacyProto == SnmpConfig.ProtoDES &&
                         _config.PrivacyBinaryKey.Length == 16) ||
                        (_config.V3PrivacyProto == SnmpConfig.ProtoAes &&
                         _config.PrivacyBinaryKey.Length == 20))
                    {
                        Buffer.BlockCopy(_config.PrivacyBinaryKey, 0, _snmp.V3LocalizedPrivacyKey, 0,
                            _config.PrivacyBinaryKey.Length);
                    }
                    else
                    {
                        _config.Snmpv3Enable = false;
                        _snmpAgentUdp.Close();
                        return SnmpAgentStartError.InvalidSnmpv3Setting;
                    }
                }
                else
                {
                    _snmpAgentUdp.Close();
                    return SnmpAgentStartError.InvalidSnmpv3Setting;
                }
            }

            // Starts the receive loop. Each ReceiveCallback arms the next receive, so exactly one
            // receive is outstanding at a time.
            _snmpAgentUdp.BeginReceive(ReceiveCallback, null);

            return SnmpAgentStartError.NoError;
        }

        public SnmpAgentStartError ChangeSnmpConfig(SnmpConfig config)
        {
            // Takes the agent offline during the update so ReceiveCallback drops packets
            // meanwhile. The finally block restores the earlier status on every return path,
            // including rejections.
            var currentStatus = _status;

            _status = SnmpAgentStatus.Offline;

            try
            {
                // The v3 settings are checked under the same key-length rules as AsyncStart, and
                // _config is replaced only if they pass. When v3 is disabled in the new config, it
                // is accepted without any v3 checks.
                if (config.Snmpv3Enable)
                {
                    Buffer.BlockCopy(config.EngineId, 0, _snmp.V3AuthEngineId, 0, config.EngineId.Length);
                    _snmp.V3AuthProto = config.V3AuthProto;
                    _snmp.V3PrivacyProto = config.V3PrivacyProto;
                    _snmp.V3ContextName.SetString(config.ContextName);
                    _snmp.V3UserName.SetString(config.UserName);

                    switch (config.KeyType)
                    {
                        case SnmpConfig.SnmpV3KeyType.Password:
                        case SnmpConfig.SnmpV3KeyType.Undefine:
                            _snmp.V3AuthPassword = config.AuthenticationPassword;
                            _snmp.V3PrivacyPassword = config.PrivacyPassword;
                            if (V3Util.GenerateKeyedHash(_snmp) != 0)
                            {
                                return SnmpAgentStartError.InvalidSnmpv3Setting;
                            }

                            break;
                        case SnmpConfig.SnmpV3KeyType.BinaryKey:
                            if (!((config.V3AuthProto == SnmpConfig.ProtoAuthmd5 &&
                                   config.AuthenticationBinaryKey.Length == 16) ||
                                  (config.V3AuthProto == SnmpConfig.ProtoAuthsha1 &&
                                   config.AuthenticationBinaryKey.Length == 20)))
                                return SnmpAgentStartError.InvalidSnmpv3Setting;

                            if (!((config.V3PrivacyProto == SnmpConfig.ProtoDES &&
                                   config.PrivacyBinaryKey.Length == 16) ||
                                  (config.V3PrivacyProto == SnmpConfig.ProtoAes &&
                                   config.PrivacyBinaryKey.Length == 20)))
                                return SnmpAgentStartError.InvalidSnmpv3Setting;

                            break;
                        default:
                            return SnmpAgentStartError.InvalidSnmpv3Setting;
                    }
                }

                // Communities, enable flags and user names take effect on the next packet because
                // ReceiveCallback reads them from _config. The socket is not rebound, so a new
                // SnmpPort is used only where ReceiveCallback recreates the socket.
                _config = config;

                // Binary keys are copied only after both lengths have been validated above.
                if (config.Snmpv3Enable && config.KeyType == SnmpConfig.SnmpV3KeyType.BinaryKey)
                {
                    Buffer.BlockCopy(config.AuthenticationBinaryKey, 0, _snmp.V3LocalizedAuthKey, 0,
                        config.AuthenticationBinaryKey.Length);
                    Buffer.BlockCopy(config.PrivacyBinaryKey, 0, _snmp.V3LocalizedPrivacyKey, 0,
                        config.PrivacyBinaryKey.Length);
                }

                return SnmpAgentStartError.NoError;
            }
            finally
            {
                _status = currentStatus;
            }
        }

        public void SetStatus(SnmpAgentStatus status)
        {
            _status = status;
        }

        public void SetMibDbId(string id) { _mibDbId = id; }

        /// <summary>
        /// This value is incremented by V3Init or V3ReportInit when the engine time in seconds no
        /// longer fits in an int.
        /// </summary>
        public int GetSnmpEngineBoots() { return _config.V3AuthEngineBoots; }

        /// <summary>
        /// Set the MAC address of the SNMP server device being queried.
        /// It is passed to the Get and GetNext handlers.
        /// </summary>
        /// <param name="mac">The remote SNMP server devices MAC address. 12 Chars upper & lower ASCII hex chars.</param>
        public void SetMacAddress(string mac)
        {
            // The value must be exactly 12 hex digits with no separators, so "0011AABBccdd" is
            // accepted while "00:11:AA:BB:CC:DD" is ignored. Invalid input leaves the previous
            // address unchanged without any error.
            if (mac.Length != 12 || !Regex.Match(mac, "^[a-fA-F0-9]+$").Success)
                return;

            _srcMacAddress = mac;
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            lock (_snmpAgentUdp)
            {
                IPEndPoint remoteEp = null;
                try
                {
                    // EndReceive fills remoteEp, and all replies are sent back to that endpoint.
                    var rcvBytes = _snmpAgentUdp.EndReceive(ar, ref remoteEp);

                    // Clears the varbinds left over from the previous packet before this datagram
                    // is decoded.
                    _snmp.OidMessClear();

                    // An offline agent still consumes the datagram so the receive loop keeps
                    // going. It just sends no reply.
                    if (_status != SnmpAgentStatus.Online)
                        return;

                    if (rcvBytes.Length == 0)
                        return;

                    try
                    {
                        // A decode failure still passes through to V3Check, which reports it to a
                        // v3 sender as a wrong digest.
                        var decRet = Decode(rcvBytes);

                        var communityAccepted = false;
                        // For v1 and v2c, a Set must carry the write community and every other
                        // operation the read community. A mismatch drops the packet without any
                        // reply and without trying v3.
                        if (decRet == 0 && _config.Snmpv1Enable)
                        {
                            if (_snmp.Ver == SnmpBase.Ver1 || _snmp.Ver == SnmpBase.Ver2)
                            {
                                if (_snmp.RcvOperation == SnmpBase.SetRequest)
                                {
                                    if (_snmp.RcvWriteCommunity.GetString() != _config.WriteCommunity)
                                        return;
                                }
                                else
                                {
                                    if (_snmp.RcvReadCommunity.GetString() != _config.ReadCommunity) 
                                        return;
                                }

                                communityAccepted = true;
                            }
                        }

                        if (!communityAccepted)
                        {
                            if (!_config.Snmpv3Enable || _snmp.Ver != SnmpBase.Ver3)
                                return;

                            // V3Check has already sent any Report it needs to, so a nonzero result
                            // only means this request gets no normal response.
                            if (V3Check(remoteEp, decRet) != 0)
                                return;
                        }

                        // Each action rewrites _snmp's varbind list and operation into a
                        // GetResponse. SnmpSendInit then copies the request identifiers, and Send
                        // encodes the result to the sender. Operations not listed here get no
                        // reply.
                        switch (_snmp.RcvOperation)
                        {
                            case SnmpBase.GetRequest:
                                GetAction(SnmpBase.GetRequest);
                                SnmpSendInit();
                                Send(remoteEp.Address.ToString(), remoteEp.Port);

                                break;
                            case SnmpBase.SetRequest:
                                SetAction();
                                SnmpSendInit();
                                Send(remoteEp.Address.ToString(), remoteEp.Port);

                                break;
                            case SnmpBase.GetNextRequest:
                                GetAction(SnmpBase.GetNextRequest);
                                SnmpSendInit();
                                Send(remoteEp.Address.ToString(), remoteEp.Port);

                                break;
                            case SnmpBase.GetBulkRequest:
                                // GetBulk does not exist in v1, so a v1 GetBulk is dropped.
                                if (_snmp.Ver == SnmpBase.Ver1)
                                    return;
                                GetBulkAction();
                                SnmpSendInit();
                                Send(remoteEp.Address.ToString(), remoteEp.Port);

                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Exceptions that occur during processing abandon the request.
                    }
                }
                catch (SocketException)
                {
                    // Abort processing
                }
                catch (ObjectDisposedException)
                {
                    // Abort processing
                }
                catch (Exception)
                {
                    // Abort processing
                }
                finally
                {
                    // Client is null once the socket is closed, for example by Dispose, and
                    // re-arming is skipped so the loop ends.
                    if (_snmpAgentUdp.Client != null)
                    {
                        try
                        {
                            _snmpAgentUdp.BeginReceive(ReceiveCallback, null);
                        }
                        catch (Exception)
                        {
                            // If re-arming fails, the socket is rebuilt on the same address and
                            // port from _config and listening starts again.
                            _snmpAgentUdp.Close();
                            if (_srcIpAddress == AllInterfaces)
                            {
                                _snmpAgentUdp = new UdpClient(_config.SnmpPort);
                            }
                            else
                            {
                                var ep = new IPEndPoint(IPAddress.Parse(_srcIpAddress), _config.SnmpPort);
                                _snmpAgentUdp = new UdpClient(ep);
                            }

                            _snmpAgentUdp.BeginReceive(ReceiveCallback, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses two passes so that a Set is applied all or nothing. The first pass validates each
        /// varbind with write false, and the second commits them only if none failed.
        /// </summary>
        private void SetAction()
        {
            var oidDataList = new List<OidData>();

            var i = 1;
            foreach (var mess in _snmp.GetOidMessAll())
            {
                // Each received value is copied both into the OidData for the handler and into the
                // outgoing fields of the same varbind, so the response echoes what was set.
                var oid = new OidData
                {
                    MessType = mess.RetMessType,
                    Oid = mess.StrRetOid,
                    OstringByte = new byte[0]
                };
                switch (oid.MessType)
                {
                    case SnmpBase.OctetString:
                    case SnmpBase.Opaque:
                        oid.Ostring = mess.Retstr.GetString();
                        oid.HexVal = string.Empty;
                        oid.OstringByte = mess.Retstr.ToArray();
                        mess.Str.SetString(oid.Ostring);
                        break;
                    case SnmpBase.Ipaddress:
                        oid.Ostring =
                            $"{mess.Retstr.ToArray()[0]}.{mess.Retstr.ToArray()[1]}.{mess.Retstr.ToArray()[2]}.{mess.Retstr.ToArray()[3]}";
                        oid.HexVal = string.Empty;
                        oid.OstringByte = mess.Retstr.ToArray();
                        mess.Str.SetHex(mess.Retstr.GetHexString());
                        break;
                    case SnmpBase.ObjectIdentifier:
                        oid.Ostring = mess.StrRetDoid;
                        mess.StrDoid = mess.StrRetDoid;
                        break;
                    default:
                        oid.Integer = mess.RetInteger;
                        mess.Integer = mess.RetInteger;
                        break;
                }

                mess.StrOid = oid.Oid;
                mess.MessType = oid.MessType;

                var setret = SetFunc(_mibDbId, oid, false); // Check set action
                // Only the first failing varbind is recorded, and ErrIdx is its 1-based position.
                // Later failures leave the status and index alone.
                if (setret != SnmpBase.SnmpErrNoError && _snmp.ErrSts == SnmpBase.SnmpErrNoError)
                {
                    _snmp.ErrIdx = i;
                    // For a v1 reply, handler codes 7, 8 and 10 become SnmpErrBadvalue, 6 and 17
                    // become SnmpErrNoSuchName, and other codes pass through unchanged. v2c and v3
                    // replies carry the handler's code as is.
                    if (_snmp.Ver == SnmpBase.Ver1)
                    {
                        switch (setret)
                        {
                            case 7:
                            case 8:
                            case 10:
                                _snmp.ErrSts = SnmpBase.SnmpErrBadvalue;
                                break;
                            case 6:
                            case 17:
                                _snmp.ErrSts = SnmpBase.SnmpErrNoSuchName;
                                break;
                            default:
                                _snmp.ErrSts = setret;
                                break;
                        }
                    }
                    else
                    {
                        _snmp.ErrSts = setret;
                    }
                }

                oidDataList.Add(oid);
                i++;
            }

            if (_snmp.ErrSts == SnmpBase.SnmpErrNoError)
            {
                // The commit pass ignores what SetFunc returns, so a failure at this stage does
                // not reach the response.
                oidDataList.ForEach(x => { SetFunc(_mibDbId, x, true); }); // Write set action
            }

            _snmp.Operation = SnmpBase.GetResponse;
        }


        /// <summary>
        /// Answers Get or GetNext by replacing each varbind's OID, type and value with what the
        /// handler returns. The OID changes only for GetNext, where the handler's Oid is the next
        /// entry. An exception thrown by GetFunc is not caught here, so ReceiveCallback abandons
        /// the request with no reply.
        /// </summary>
        private void GetAction(int operation)
        {
            var i = 1;
            foreach (var mess in _snmp.GetOidMessAll())
            {
                OidData oid = null;

                switch (operation)
                {
                    case SnmpBase.GetRequest:
                        oid = GetFunc(_mibDbId, mess.StrRetOid, _srcIpAddress, _srcMacAddress);
                        break;
                    case SnmpBase.GetNextRequest:
                        try
                        {
                            oid = GetNextFunc(_mibDbId, mess.StrRetOid, _srcIpAddress, _srcMacAddress);
                        }
                        catch (Exception)
                        {
                            oid = null;
                        }

                        break;
                }

                if (_snmp.Ver == SnmpBase.Ver1)
                {
                    // In v1, a missing entry gets NoSuchName with its 1-based index, and the
                    // requested OID is echoed back. Once that status is set, later varbinds are
                    // also echoed unresolved even when the handler found them.
                    if (oid == null || _snmp.ErrSts == SnmpBase.SnmpErrNoSuchName)
                    {
                        mess.StrOid = mess.StrRetOid;
                        if (_snmp.ErrSts != SnmpBase.SnmpErrNoSuchName)
                        {
                            _snmp.ErrSts = SnmpBase.SnmpErrNoSuchName;
                            _snmp.ErrIdx = i;
                        }

                        i++;
                        continue;
                    }
                }
                else
                {
                    if (oid == null)
                    {
                        // For v2c and v3, missing entries are reported per varbind through
                        // exception types instead of an error status, so the other varbinds still
                        // return their values.
                        if (operation == SnmpBase.GetNextRequest)
                        {
                            // Handle the case where the next OID is not present. Returns endOfMibView as a Snmp v2c / 3 Get-Next negative response.
                            mess.StrOid = mess.StrRetOid;
                            mess.MessType = SnmpBase.EndOfMibView;
                            i++;
                            continue;
                        }
                        else
                        {
                            mess.StrOid = mess.StrRetOid;

                            var requestedOid = mess.StrOid;
                            var lastDot = requestedOid.LastIndexOf(".", StringComparison.Ordinal);
                            if (lastDot == -1)
                            {
                                mess.MessType = SnmpBase.NoSuchObject;
                                i++;
                                continue;
                            }

                            if (!int.TryParse(requestedOid.Substring(lastDot + 1, requestedOid.Length - lastDot - 1), out var lastArc))
                            {
                                mess.MessType = SnmpBase.NoSuchObject;
                                i++;
                                continue;
                            }

                            if (lastArc == 1 || lastArc == 0)
                            {
                                mess.MessType = SnmpBase.NoSuchObject;
                                i++;
                                continue;
                            }

                            var firstInstanceOid = requestedOid.Substring(0, lastDot + 1) + "1";
                            oid = GetFunc(_mibDbId, firstInstanceOid, _srcIpAddress, _srcMacAddress);
                            mess.MessType = oid == null ? SnmpBase.NoSuchObject : SnmpBase.NoSuchInstance;

                            i++;
                            continue;
                        }
                    }
                }

                mess.StrOid = oid.Oid;
                mess.MessType = oid.MessType;

                switch (oid.MessType)
                {
                    case SnmpBase.OctetString:
                    case SnmpBase.Opaque:
                        // MIB data held in string form.
                        if (string.IsNullOrEmpty(oid.HexVal))
                        {
                            oid.Ostring = oid.Ostring ?? string.Empty;
                            mess.Set(oid);
                        }
                        // MIB data held in hex form.
                        else
                        {
                            mess.Str.SetHex(oid.HexVal);
                        }
                        break;
                    case SnmpBase.Ipaddress:
                    case SnmpBase.ObjectIdentifier:
                        mess.Set(oid);
                        break;
                    default:
                        mess.Integer = oid.Integer;
                        break;
                }

                i++;
            }

            // When any error status was set, every varbind's type becomes Null, so an error
            // response carries no values.
            if (_snmp.ErrSts != SnmpBase.SnmpErrNoError)
            {
                _snmp.GetOidMessAll().ForEach(x => { x.MessType = SnmpBase.Null; });
            }

            _snmp.Operation = SnmpBase.GetResponse;
        }

        /// <summary>
        /// Appends one GetNext result to the list and moves oid forward to it, so repeated calls
        /// walk the MIB. At the end of the MIB, or if the handler throws, it appends EndOfMibView
        /// for the current oid and returns -1 so the caller stops repeating.
        /// </summary>
        private int GetBulkActionAddList(ref string oid, List<OidData> list)
        {
            OidData oidData;
            try
            {
                oidData = GetNextFunc(_mibDbId, oid, _srcIpAddress, _srcMacAddress);
            }
            catch (Exception)
            {
                oidData = null;
            }

            if (oidData == null)
            {
                oidData = new OidData
                {
                    Oid = oid,
                    MessType = SnmpBase.EndOfMibView
                };
                list.Add(oidData);
                return -1;
            }

            oid = oidData.Oid;
            list.Add(oidData);
            return 0;
        }

        /// <summary>
        /// The first RcvNonRepeaters varbinds get a single next entry each. Every later varbind is
        /// walked up to RcvMaxRepetitions times, stopping early at the end of the MIB. For example,
        /// with one non-repeater, a maximum of 3 repetitions and varbinds A and B, the result is
        /// A's successor followed by up to three entries after B. A maximum of 0 adds nothing for
        /// the repeating varbinds.
        /// </summary>
        private void GetBulkAction()
        {
            var nonrepeats = _snmp.RcvNonRepeaters;
            var i = 1;
            var oidList = new List<OidData>();


            foreach (var mess in _snmp.GetOidMessAll())
            {
                var oid = mess.StrRetOid;

                if (i > nonrepeats)
                {
                    for (var j = 0; j < _snmp.RcvMaxRepetitions; j++)
                        if (GetBulkActionAddList(ref oid, oidList) == -1)
                            break;
                }
                else
                    GetBulkActionAddList(ref oid, oidList);

                i++;
            }

            // The request's varbinds are replaced by the collected results, whose count can differ
            // from the request's.
            _snmp.OidMessClear();

            oidList.ForEach(x => { _snmp.SetOidMess(x); });

            _snmp.Operation = SnmpBase.GetResponse;
        }

        private int Decode(byte[] rcvBytes)
        {
            // Resets the engine ID to its initial value before decoding, so an ID from the last
            // reply does not carry into this packet.
            Buffer.BlockCopy(_snmp.V3AuthInitEngineId, 0, _snmp.V3AuthEngineId, 0, _snmp.V3AuthInitEngineId.Length);

            // V3ReportInit empties these buffers, so they are restored to 12 and 8 bytes before
            // the decoder uses them again.
            if (_snmp.V3AuthParameters.Length != 12)
            {
                _snmp.V3AuthParameters = new byte[12];
            }

            if (_snmp.V3PrivacyParameters.Length != 8)
            {
                _snmp.V3PrivacyParameters = new byte[8];
            }

            SnmpReceiveInit();
            // A nonzero result from BerDecode is collapsed to -1, while success returns 0.
            if (OidDecode.BerDecode(_snmp, null, rcvBytes) != 0)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Runs the v3 checks in a fixed order: engine ID, time window, decode or digest result,
        /// user and context names, then security model. The first failure replaces the varbinds
        /// with one Counter32 holding the incremented counter, sends a Report to the requester, and
        /// returns its own nonzero code. A return of 0 means the request may be answered.
        /// </summary>
        private int V3Check(IPEndPoint remoteEp, int decRet)
        {
            // A request that does not carry this agent's engine ID gets a Report carrying the
            // configured engine ID, boots and time, which the requester needs to build a valid
            // request.
            if (!_snmp.RcvV3AuthEngineId.SequenceEqual(_config.EngineId))
            {
                _snmp.OidMessClear();
                var oid = new OidData
                {
                    Oid = "1.3.6.1.6.3.15.1.1.4.0", MessType = SnmpBase.Counter32,
                    Integer = ++_usmStatsUnknownEngineIDs
                };
                _snmp.SetOidMess(oid);
                V3ReportInit(string.Empty);
                Send(remoteEp.Address.ToString(), remoteEp.Port);
                return 4;
            }

            // The request must have the same boots value and an engine time within 150 seconds of
            // _snmp's, in either direction.
            if (_snmp.RcvV3AuthEngineBoots != _snmp.V3AuthEngineBoots ||
                _snmp.RcvV3AuthEngineTime > _snmp.V3AuthEngineTime + 150 ||
                _snmp.RcvV3AuthEngineTime < _snmp.V3AuthEngineTime - 150)
            {
                _snmp.OidMessClear();
                var oid = new OidData
                {
                    Oid = "1.3.6.1.6.3.15.1.1.2.0", MessType = SnmpBase.Counter32,
                    Integer = ++_usmStatsNotInTimeWindows
                };
                _snmp.SetOidMess(oid);
                // This Report is built with V3Init rather than V3ReportInit, so it copies the
                // request's auth and privacy flags and carries the configured user name when auth
                // was requested.
                V3Init();
                _snmp.Operation = SnmpBase.Report;
                Send(remoteEp.Address.ToString(), remoteEp.Port);
                return 2;
            }

            if (decRet != 0)
            {
                _snmp.OidMessClear();
                var oid = new OidData
                {
                    Oid = "1.3.6.1.6.3.15.1.1.5.0", MessType = SnmpBase.Counter32,
                    Integer = ++_usmStatsWrongDigests
                };
                _snmp.SetOidMess(oid);
                V3ReportInit(string.Empty);
                Send(remoteEp.Address.ToString(), remoteEp.Port);
                return 5;
            }

            if (_config.UserName != _snmp.RcvV3UserName.GetString() ||
                _config.ContextName != _snmp.RcvV3ContextName.GetString())
            {
                _snmp.OidMessClear();
                var oid = new OidData
                {
                    Oid = "1.3.6.1.6.3.15.1.1.3.0", MessType = SnmpBase.Counter32,
                    Integer = ++_usmStatsUnknownUserNames
                };
                _snmp.SetOidMess(oid);
                // An unknown user or context is answered with a Report under the user name
                // "initial".
                V3ReportInit("initial");
                Send(remoteEp.Address.ToString(), remoteEp.Port);
                return 3;
            }

            if ((SnmpBase.UsmSecModelUsm) != _snmp.RcvV3GlobalDataSecurityModel)
            {
                _snmp.OidMessClear();
                var oid = new OidData
                {
                    Oid = "1.3.6.1.6.3.15.1.1.1.0", MessType = SnmpBase.Counter32,
                    Integer = ++_usmStatsUnsupportedSecLevels
                };
                _snmp.SetOidMess(oid);
                V3ReportInit(string.Empty);
                Send(remoteEp.Address.ToString(), remoteEp.Port);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Builds an unauthenticated Report with the message flags set to 0. The context name is
        /// echoed only when the request used the configured one. The user name is the given name
        /// when one is passed, the configured name when the request used it, and otherwise empty.
        /// </summary>
        private void V3ReportInit(string name)
        {
            _snmp.Ver = SnmpBase.Ver3;
            _snmp.RequestId = _snmp.RcvRequestId;
            _snmp.V3GlobalDataMsgFlag = 0;

            if (_snmp.RcvV3ContextName.GetString() != string.Empty &&
                _snmp.RcvV3ContextName.GetString() == _config.ContextName)
            {
                _snmp.V3ContextName.SetString(_config.ContextName);
            }
            else
            {
                _snmp.V3ContextName.SetString(string.Empty);
            }

            if (name != string.Empty)
            {
                _snmp.V3UserName.SetString(name);
            }
            else
            {
                if (_snmp.RcvV3UserName.GetString() == _config.UserName)
                {
                    _snmp.V3UserName.SetString(_config.UserName);
                }
                else
                {
                    _snmp.V3UserName.SetString(name);
                }
            }

            Buffer.BlockCopy(_config.EngineId, 0, _snmp.V3AuthEngineId, 0, _config.EngineId.Length);
            Buffer.BlockCopy(_config.EngineId, 0, _snmp.V3ContextEngineId, 0, _config.EngineId.Length);
            _snmp.V3AuthEngineBoots = _config.V3AuthEngineBoots;
            _snmp.V3GlobalDataMsgid = _snmp.RcvV3GlobalDataMsgid;
            // The auth and privacy parameters are emptied because this Report is sent without auth
            // or privacy. Decode and V3Init restore the buffer sizes.
            _snmp.V3AuthParameters = new byte[0];
            _snmp.V3PrivacyParameters = new byte[0];

            _snmp.V3AuthProto = _config.V3AuthProto;

            // Engine time is measured in seconds since the stopwatch started. If that count no
            // longer fits in an int, the stopwatch restarts, boots is incremented in the config
            // and sent, and time restarts at 0.
            if (_sw.ElapsedMilliseconds / 1000 > Int32.MaxValue)
            {
                _sw.Restart();
                _snmp.V3AuthEngineBoots = ++_config.V3AuthEngineBoots;
                _snmp.V3AuthEngineTime = 0;
            }
            else
            {
                _snmp.V3AuthEngineTime = (int)(_sw.ElapsedMilliseconds / 1000);
            }

            _snmp.Operation = SnmpBase.Report;
        }

        /// <summary>
        /// Prepares the v3 header of a normal response. It mirrors only the auth and privacy flags
        /// the request set, and it fills in the configured user and context only when auth was
        /// requested.
        /// </summary>
        private void V3Init()
        {
            _snmp.Ver = SnmpBase.Ver3;
            _snmp.RequestId = _snmp.RcvRequestId;
            _snmp.V3GlobalDataMsgFlag = 0;
            _snmp.V3ContextName.SetString(string.Empty);
            _snmp.V3UserName.SetString(string.Empty);

            // Without the auth flag the user and context names stay empty, because they were
            // cleared just above.
            if ((_snmp.RcvV3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_AUTH) != 0)
            {
                _snmp.V3GlobalDataMsgFlag |= SnmpConstant.SNMP_MSG_FLAGS_AUTH;
                _snmp.V3ContextName.SetString(_config.ContextName);
                _snmp.V3UserName.SetString(_config.UserName);
            }

            if ((_snmp.RcvV3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
            {
                _snmp.V3GlobalDataMsgFlag |= SnmpConstant.SNMP_MSG_FLAGS_PRIVACY;
            }

            Buffer.BlockCopy(_config.EngineId, 0, _snmp.V3AuthEngineId, 0, _config.EngineId.Length);
            Buffer.BlockCopy(_config.EngineId, 0, _snmp.V3ContextEngineId, 0, _config.EngineId.Length);
            _snmp.V3AuthEngineBoots = _config.V3AuthEngineBoots;
            _snmp.V3GlobalDataMsgid = _snmp.RcvV3GlobalDataMsgid;

            if (_snmp.V3AuthParameters.Length != 12)
            {
                _snmp.V3AuthParameters = new byte[12];
            }

            if (_snmp.V3PrivacyParameters.Length != 8)
            {
                _snmp.V3PrivacyParameters = new byte[8];
            }

            _snmp.V3AuthProto = _config.V3AuthProto;
            // Applies the same rollover as V3ReportInit, but returns early because the time is
            // already set to 0.
            if (_sw.ElapsedMilliseconds / 1000 > Int32.MaxValue)
            {
                _sw.Restart();
                _snmp.V3AuthEngineBoots = ++_config.V3AuthEngineBoots;
                _snmp.V3AuthEngineTime = 0;
                return;
            }

            _snmp.V3AuthEngineTime = (int) (_sw.ElapsedMilliseconds / 1000);
        }

        /// <summary>
        /// v1 and v2c responses only need the request ID copied back. v3 responses rebuild the
        /// whole security header through V3Init.
        /// </summary>
        private void SnmpSendInit()
        {
            if (_snmp.Ver == SnmpBase.Ver3)
            {
                V3Init();
                return;
            }

            _snmp.RequestId = _snmp.RcvRequestId;
        }

        private void SnmpReceiveInit()
        {
            // Clears the v3 receive fields, and below them the common ones, so values from the
            // previous packet cannot appear in this one. The v3 part runs only when the version
            // left in _snmp from the previous packet is 3.
            if (_snmp.Ver == SnmpBase.Ver3)
            {
                _snmp.RcvV3AuthEngineId = (byte[])_snmp.V3AuthInitEngineId.Clone();
                Buffer.BlockCopy(_snmp.V3AuthInitEngineId, 0, _snmp.RcvV3ContextEngineId, 0,
                    _snmp.V3AuthInitEngineId.Length);
                _snmp.RcvV3AuthEngineBoots = 0;
                _snmp.RcvV3AuthEngineTime = 0;
                _snmp.RcvV3GlobalDataMaxSize = 0;
                _snmp.RcvV3GlobalDataMsgid = 0;
                _snmp.RcvV3GlobalDataSecurityModel = 0;
                _snmp.RcvV3GlobalDataMsgFlag = 0;
                _snmp.RcvV3UserName = new OctStr();
                _snmp.RcvV3ContextName = new OctStr();
                Array.Clear(_snmp.RcvV3PrivacyParameters, 0, _snmp.RcvV3PrivacyParameters.Length);
            }

            _snmp.RcvMaxRepetitions = 0;
            _snmp.RcvNonRepeaters = 0;
            _snmp.RcvOperation = 0;
            _snmp.RcvRequestId = 0;
            _snmp.RcvReadCommunity = new OctStr();
            _snmp.RcvWriteCommunity = new OctStr();
        }

        private void Send(string ip, int port)
        {
            var ms = new MemoryStream();

            // Picks the BER encoder by the version in _snmp. If encoding fails, nothing is sent.
            switch (_snmp.Ver)
            {
                case SnmpBase.Ver1:
                case SnmpBase.Ver2:
                    var encoder = new OidEncode();
                    if (encoder.BerEncode(_snmp, ms) != 0)
                        return;
                    break;
                case SnmpBase.Ver3:
                    if (OidEncodeV3.BerEncodeV3(_snmp, ms) != 0)
                        return;
                    break;
            }

            try
            {
                // Send failures are swallowed, so an unreachable requester does not stop the
                // receive loop.
                _snmpAgentUdp.Send(ms.ToArray(), ms.ToArray().Length, ip, port);
            }
            catch
            {
                // ignored
            }
        }
    }
}
