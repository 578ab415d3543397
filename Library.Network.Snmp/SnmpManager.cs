using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Library.Network.Snmp
{
    /// <summary>
    /// SNMP client. Builds a Get or GetNext request for the OIDs given with AddRequestOid,
    /// sends it over UDP to IpAddress:Port and decodes the answer, in SNMPv1, v2c (Load) or v3
    /// (Loadv3, with engine discovery and USM authentication and privacy).
    /// </summary>
    public class SnmpManager : IDisposable
    {
        // Results of Load and Loadv3.
        public const int ErrNone = 0;
        /// <summary>No answer within Timeout on any try.</summary>
        public const int ErrTimeout = -1;
        public const int ErrEncode = -2;
        /// <summary>An answer that could not be decoded or failed authentication.</summary>
        public const int ErrDecode = -3;
        /// <summary>The agent answered with a report (unknown user, wrong digest, ...).</summary>
        public const int ErrReport = -4;
        /// <summary>No key can be made from the SNMPv3 settings.</summary>
        public const int ErrKey = -5;

        /// <summary>Seconds either side of the agent's clock that RFC 3414 accepts.</summary>
        private const int TimeWindow = 150;

        private static int _nextId = new Random().Next(1, 0x3FFFFFFF);

        private readonly SnmpBase _snmp = new SnmpBase();
        private UdpClient _udp;
        private AsyncOidData _asyncData;

        // The engine last discovered, and the keys localized to it.
        private string _engineTarget;
        private byte[] _engineId;
        private int _engineBoots;
        private int _engineTime;
        private readonly Stopwatch _engineClock = new Stopwatch();
        private string _keySource;

        public string IpAddress { get; set; } = string.Empty;
        public int Port { get; set; } = 161;
        /// <summary>Milliseconds to wait for each answer.</summary>
        public int Timeout { get; set; } = 3000;
        /// <summary>Tries after the first one when no answer comes.</summary>
        public int Retry { get; set; } = 1;
        /// <summary>
        /// When true, the bindings of an answer go into an AsyncOidData (GetAsyncOidData), with the
        /// address that answered, instead of into the request list.
        /// </summary>
        public bool AsyncCallback { get; set; }

        public SnmpManager()
        {
            _snmp.V3GlobalDataMsgFlag = SnmpConstant.SNMP_MSG_FLAGS_AUTH | SnmpConstant.SNMP_MSG_FLAGS_PRIVACY |
                                        SnmpConstant.SNMP_MSG_FLAGS_REPORTABLE_WITHOUT_PRIVACY;
        }

        public void Dispose()
        {
            _udp?.Close();
            _udp = null;
        }

        public void OidMessClear()
        {
            _snmp.OidMessClear();
        }

        /// <summary>Adds an OID to the next request.</summary>
        public void AddRequestOid(string oid)
        {
            _snmp.SetOidMess(new OidData { Oid = oid, MessType = NetworkTypeCode.Null });
        }

        /// <summary>SnmpBase.GetRequest (the default) or SnmpBase.GetNextRequest.</summary>
        public void SetOperation(int operation)
        {
            _snmp.Operation = operation;
        }

        /// <summary>SnmpBase.Ver1 (0), Ver2 (1, v2c) or Ver3 (3).</summary>
        public void SetVer(int ver)
        {
            _snmp.Ver = ver;
        }

        public void SetReadCommunity(string community)
        {
            _snmp.ReadCommunity.SetString(community ?? string.Empty);
        }

        /// <summary>SnmpConfig.ProtoAuthmd5 or ProtoAuthsha1.</summary>
        public void SetV3AuthProto(int proto)
        {
            _snmp.V3AuthProto = proto;
        }

        /// <summary>SnmpConfig.ProtoDES or ProtoAes.</summary>
        public void SetV3PrivacyProto(int proto)
        {
            _snmp.V3PrivacyProto = proto;
        }

        /// <summary>An empty password selects the binary key of SetV3LocalizedAuthKey.</summary>
        public void SetV3AuthPassword(string password)
        {
            _snmp.V3AuthPassword = password ?? string.Empty;
        }

        /// <summary>An empty password selects the binary key of SetV3LocalizedPrivacyKey.</summary>
        public void SetV3PrivacyPassword(string password)
        {
            _snmp.V3PrivacyPassword = password ?? string.Empty;
        }

        /// <summary>Authentication key already localized to the agent's engine.</summary>
        public void SetV3LocalizedAuthKey(byte[] key)
        {
            _snmp.V3LocalizedAuthKey = key == null ? new byte[20] : (byte[])key.Clone();
        }

        /// <summary>Privacy key already localized to the agent's engine.</summary>
        public void SetV3LocalizedPrivacyKey(byte[] key)
        {
            _snmp.V3LocalizedPrivacyKey = key == null ? new byte[20] : (byte[])key.Clone();
        }

        public void SetV3UserName(string name)
        {
            _snmp.V3UserName.SetString(name ?? string.Empty);
        }

        public void SetV3ContextName(string name)
        {
            _snmp.V3ContextName.SetString(name ?? string.Empty);
        }

        /// <summary>msgFlags: 1 authentication, 2 privacy, 4 reportable.</summary>
        public void SetV3GlobalDataMsgFlag(byte flag)
        {
            _snmp.V3GlobalDataMsgFlag = flag;
        }

        /// <summary>error-status of the last answer (0 is noError).</summary>
        public int GetErrorStatus()
        {
            return AsyncCallback && _asyncData != null ? _asyncData.ErrSts : _snmp.ErrSts;
        }

        /// <summary>error-index of the last answer (1-based binding, 0 for none).</summary>
        public int GetErrorIndex()
        {
            return AsyncCallback && _asyncData != null ? _asyncData.ErrIdx : _snmp.ErrIdx;
        }

        /// <summary>Number of bindings in the last answer.</summary>
        public int GetRetMessNum()
        {
            return AsyncCallback ? _asyncData?.MessNum ?? 0 : _snmp.RetMessNum;
        }

        /// <summary>
        /// Binding index of the last answer: its OID, MessType (the value's tag, or NoSuchObject,
        /// NoSuchInstance, EndOfMibView) and value; null past the end.
        /// </summary>
        public OidData GetResponseOid(int index)
        {
            if (AsyncCallback)
                return _asyncData?.GetValue(index);
            if (index < 0 || index >= _snmp.RetMessNum || index >= _snmp.GetOidMessCount())
                return null;
            var data = new OidData();
            _snmp.GetOidMess(index).Get(ref data);
            return data;
        }

        public AsyncOidData GetAsyncOidData()
        {
            return _asyncData;
        }

        /// <summary>
        /// Sends the request in SNMPv1 or v2c with the read community and waits for the answer;
        /// a manager set to version 3 goes to Loadv3. Returns ErrNone or an Err* value; the SNMP
        /// error-status of an answer is read with GetErrorStatus.
        /// </summary>
        public int Load()
        {
            if (_snmp.Ver == SnmpBase.Ver3)
                return Loadv3();

            var ver = _snmp.Ver;
            var ret = ErrTimeout;
            for (var attempt = 0; attempt <= Retry && ret == ErrTimeout; attempt++)
            {
                _snmp.Ver = ver;
                NewRequest();
                var ms = new MemoryStream();
                if (new OidEncode().BerEncode(_snmp, ms) != 0)
                    return ErrEncode;
                var requestId = _snmp.RequestId;
                ret = Exchange(ms.ToArray(),
                    () => _snmp.RcvOperation == SnmpBase.GetResponse && _snmp.RcvRequestId == requestId);
            }
            return ret;
        }

        /// <summary>
        /// Sends the request in SNMPv3. The agent's engine id, boots and time are discovered first
        /// (RFC 3414 4) and kept for the next requests to the same address, and the keys are
        /// localized to it; a report that the time was out of the window is followed by one more
        /// try with the agent's clock. Returns ErrNone or an Err* value.
        /// </summary>
        public int Loadv3()
        {
            _snmp.Ver = SnmpBase.Ver3;
            var cached = _engineTarget == IpAddress + ":" + Port;
            var ret = ErrTimeout;
            for (var attempt = 0; attempt <= Retry && ret == ErrTimeout; attempt++)
                ret = Loadv3Once();
            if (ret == ErrReport && cached)
            {
                // The agent may have restarted with another engine id: discover it again.
                _engineTarget = null;
                ret = Loadv3Once();
            }
            if (ret != ErrNone)
                _engineTarget = null;
            return ret;
        }

        /// <summary>
        /// GetNext from rootOid until the answer leaves its subtree or the agent's MIB ends, adding
        /// each binding to result. Returns ErrNone or the Err* value of the failed request; a
        /// non-zero error-status other than the end of an SNMPv1 MIB stays in GetErrorStatus.
        /// </summary>
        public int Walk(string rootOid, List<OidData> result)
        {
            var operation = _snmp.Operation;
            var oid = rootOid;
            try
            {
                while (true)
                {
                    OidMessClear();
                    AddRequestOid(oid);
                    _snmp.Operation = SnmpBase.GetNextRequest;
                    var ret = Load();
                    if (ret != ErrNone)
                        return ret;
                    if (GetErrorStatus() == SnmpBase.SnmpErrNoSuchName && _snmp.Ver == SnmpBase.Ver1)
                    {
                        _snmp.ErrSts = SnmpBase.SnmpErrNoError;
                        return ErrNone;
                    }
                    var data = GetResponseOid(0);
                    if (GetErrorStatus() != SnmpBase.SnmpErrNoError || data == null || data.MessType >= SnmpBase.NoSuchObject ||
                        !data.Oid.StartsWith(rootOid + ".", StringComparison.Ordinal) || data.Oid == oid)
                        return ErrNone;
                    result.Add(data);
                    oid = data.Oid;
                }
            }
            finally
            {
                _snmp.Operation = operation;
            }
        }

        private int Loadv3Once()
        {
            var target = IpAddress + ":" + Port;
            if (_engineTarget != target)
            {
                var ret = Discover();
                if (ret != ErrNone)
                    return ret;
                _engineTarget = target;
            }

            if (!string.IsNullOrEmpty(_snmp.V3AuthPassword))
            {
                // Localizing a password hashes a megabyte, so it is done again only when the
                // engine, the protocol or a password changes.
                var source = BitConverter.ToString(_engineId) + "/" + _snmp.V3AuthProto + "/" +
                             _snmp.V3AuthPassword + "/" + _snmp.V3PrivacyPassword;
                if (source != _keySource)
                {
                    _snmp.V3AuthEngineId = _engineId;
                    if (V3Util.GenerateKeyedHash(_snmp) != 0)
                        return ErrKey;
                    _keySource = source;
                }
            }

            for (var i = 0; i < 2; i++)
            {
                _snmp.V3AuthEngineId = _engineId;
                _snmp.V3ContextEngineId = _engineId;
                _snmp.V3AuthEngineBoots = _engineBoots;
                _snmp.V3AuthEngineTime = _engineTime + (int)(_engineClock.ElapsedMilliseconds / 1000);
                NewRequest();
                _snmp.V3AuthParameters = new byte[12];
                _snmp.V3PrivacyParameters = (_snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0
                    ? new byte[8]
                    : new byte[0];
                var msgId = _snmp.V3GlobalDataMsgid;
                var ms = new MemoryStream();
                if (OidEncodeV3.BerEncodeV3(_snmp, ms) != 0)
                    return ErrEncode;
                var ret = Exchange(ms.ToArray(), () => _snmp.RcvV3GlobalDataMsgid == msgId);
                if (ret != ErrNone)
                    return ret;
                if (_snmp.RcvOperation == SnmpBase.GetResponse)
                    return ErrNone;
                if (_snmp.RcvOperation != SnmpBase.Report || i > 0 ||
                    (_snmp.RcvV3AuthEngineBoots == _snmp.V3AuthEngineBoots &&
                     Math.Abs(_snmp.RcvV3AuthEngineTime - _snmp.V3AuthEngineTime) <= TimeWindow))
                    return ErrReport;
                // usmStatsNotInTimeWindows: the report carries the agent's boots and time.
                SetEngineClock();
            }
            return ErrReport;
        }

        /// <summary>
        /// Sends an empty request without an engine id; the agent's report names its engine id,
        /// boots and time.
        /// </summary>
        private int Discover()
        {
            var operation = _snmp.Operation;
            NewRequest();
            _snmp.Operation = SnmpBase.GetRequest;
            var msgId = _snmp.V3GlobalDataMsgid;
            var ms = new MemoryStream();
            var enc = OidEncodeV3.BerEncodev3_report(_snmp, ms);
            _snmp.Operation = operation;
            if (enc != 0)
                return ErrEncode;

            var ret = Exchange(ms.ToArray(), () => _snmp.RcvV3GlobalDataMsgid == msgId);
            if (ret != ErrNone)
                return ret;
            if (_snmp.RcvOperation != SnmpBase.Report || _snmp.RcvV3AuthEngineId.Length == 0)
                return ErrReport;
            _engineId = (byte[])_snmp.RcvV3AuthEngineId.Clone();
            SetEngineClock();
            return ErrNone;
        }

        private void SetEngineClock()
        {
            _engineBoots = _snmp.RcvV3AuthEngineBoots;
            _engineTime = _snmp.RcvV3AuthEngineTime;
            _engineClock.Restart();
        }

        private void NewRequest()
        {
            var id = Interlocked.Increment(ref _nextId) & 0x3FFFFFFF;
            _snmp.RequestId = id;
            _snmp.V3GlobalDataMsgid = id;
            _snmp.ErrSts = SnmpBase.SnmpErrNoError;
            _snmp.ErrIdx = 0;
            _snmp.RetMessNum = 0;
        }

        /// <summary>
        /// Sends request and decodes what comes back until isAnswer accepts a message or Timeout
        /// passes. Messages from other addresses and answers to earlier requests are skipped.
        /// </summary>
        private int Exchange(byte[] request, Func<bool> isAnswer)
        {
            try
            {
                if (!IPAddress.TryParse(IpAddress, out var address))
                    address = Dns.GetHostAddresses(IpAddress).First(a => a.AddressFamily == AddressFamily.InterNetwork);
                var remote = new IPEndPoint(address, Port);
                if (_udp == null)
                    _udp = new UdpClient(0, AddressFamily.InterNetwork);
                _udp.Send(request, request.Length, remote);

                var deadline = DateTime.UtcNow.AddMilliseconds(Timeout);
                while (true)
                {
                    var left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                        return ErrTimeout;
                    _udp.Client.ReceiveTimeout = left;
                    IPEndPoint from = null;
                    var reply = _udp.Receive(ref from);
                    if (!from.Address.Equals(address) || from.Port != Port)
                        continue;

                    var data = AsyncCallback ? new AsyncOidData { Address = from.Address.ToString() } : null;
                    if (OidDecode.BerDecode(_snmp, data, reply) != DecodeTypes.OK)
                        return ErrDecode;
                    if (!isAnswer())
                        continue;
                    _asyncData = data;
                    return ErrNone;
                }
            }
            catch (SocketException)
            {
                // Timed out, or the port is unreachable.
                return ErrTimeout;
            }
            catch (InvalidOperationException)
            {
                // The host name has no IPv4 address.
                return ErrTimeout;
            }
        }
    }
}
