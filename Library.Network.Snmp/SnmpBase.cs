using System.Collections.Generic;

namespace Library.Network.Snmp
{
    /// <summary>
    /// One SNMP message, as the encoders read it and the decoders fill it: the fields to send, the
    /// Rcv* fields of the last message decoded, the SNMPv3 header and USM data, and the list of
    /// variable bindings (OidMess). The constants are the numbers on the wire.
    /// </summary>
    public class SnmpBase
    {
        // msgVersion
        public const int Ver1 = 0;
        public const int Ver2 = 1;
        public const int Ver3 = 3;

        // PDU types (the low bits of the 0xA0 context tag)
        public const int GetRequest = 0;
        public const int GetNextRequest = 1;
        public const int GetResponse = 2;
        public const int SetRequest = 3;
        public const int GetBulkRequest = 5;
        public const int Report = 8;

        // Value tags of a variable binding
        public const int OctetString = 0x04;
        public const int Null = 0x05;
        public const int ObjectIdentifier = 0x06;
        public const int Ipaddress = 0x40;
        public const int Counter32 = 0x41;
        public const int Opaque = 0x44;
        public const int NoSuchObject = 0x80;
        public const int NoSuchInstance = 0x81;
        public const int EndOfMibView = 0x82;

        // error-status
        public const int SnmpErrNoError = 0;
        public const int SnmpErrNoSuchName = 2;
        public const int SnmpErrBadvalue = 3;

        /// <summary>msgSecurityModel of the User-based Security Model.</summary>
        public const int UsmSecModelUsm = 3;

        private readonly List<OidMess> _oidMess = new List<OidMess>();

        // Message to send
        public int Ver = Ver1;
        public int Operation = GetRequest;
        public int RequestId;
        public int ErrSts;
        public int ErrIdx;
        public int NonRepeaters;
        public int MaxRepetitions;
        public OctStr ReadCommunity = NewOctStr("public");
        public OctStr WriteCommunity = NewOctStr("internal");

        // Last message decoded
        public int RetMessNum;
        public int RcvOperation;
        public int RcvRequestId;
        public int RcvNonRepeaters;
        public int RcvMaxRepetitions;
        public OctStr RcvReadCommunity = new OctStr();
        public OctStr RcvWriteCommunity = new OctStr();

        // SNMPv3 header to send
        public int V3GlobalDataMsgid;
        public int V3GlobalDataMaxSize = 65507;
        public byte V3GlobalDataMsgFlag;
        public int V3GlobalDataSecurityModel = UsmSecModelUsm;

        // USM security parameters and scoped PDU to send
        /// <summary>The empty engine id the agent resets its fields to before each decode.</summary>
        public byte[] V3AuthInitEngineId = new byte[12];
        public byte[] V3AuthEngineId = new byte[12];
        public int V3AuthEngineBoots;
        public int V3AuthEngineTime;
        public OctStr V3UserName = NewOctStr(string.Empty);
        public byte[] V3ContextEngineId = new byte[12];
        public OctStr V3ContextName = NewOctStr(string.Empty);
        /// <summary>msgAuthenticationParameters: 12 bytes of HMAC, or none without authentication.</summary>
        public byte[] V3AuthParameters = new byte[12];
        /// <summary>msgPrivacyParameters: the 8-byte salt, or none without privacy.</summary>
        public byte[] V3PrivacyParameters = new byte[8];

        /// <summary>SnmpConfig.ProtoAuthmd5 or ProtoAuthsha1.</summary>
        public int V3AuthProto = SnmpConfig.ProtoAuthmd5;
        /// <summary>SnmpConfig.ProtoDES or ProtoAes.</summary>
        public int V3PrivacyProto = SnmpConfig.ProtoDES;
        public string V3AuthPassword = string.Empty;
        public string V3PrivacyPassword = string.Empty;
        /// <summary>Localized keys given as binary keys; used while the matching password is empty.</summary>
        public byte[] V3LocalizedAuthKey = new byte[20];
        public byte[] V3LocalizedPrivacyKey = new byte[20];
        /// <summary>Keys V3Util.GenerateKeyedHash localizes from the passwords.</summary>
        internal byte[] V3AuthPasswordKey = new byte[0];
        internal byte[] V3PrivacyPasswordKey = new byte[0];

        // SNMPv3 fields of the last message decoded
        public int RcvV3GlobalDataMsgid;
        public int RcvV3GlobalDataMaxSize;
        public byte RcvV3GlobalDataMsgFlag;
        public int RcvV3GlobalDataSecurityModel;
        public byte[] RcvV3AuthEngineId = new byte[12];
        public int RcvV3AuthEngineBoots;
        public int RcvV3AuthEngineTime;
        public OctStr RcvV3UserName = new OctStr();
        /// <summary>32 bytes, the longest engine id (RFC 3411), so that any context engine id fits.</summary>
        public byte[] RcvV3ContextEngineId = new byte[32];
        public OctStr RcvV3ContextName = new OctStr();
        public byte[] RcvV3AuthParameters = new byte[12];
        public byte[] RcvV3PrivacyParameters = new byte[8];

        private static OctStr NewOctStr(string s)
        {
            var octStr = new OctStr();
            octStr.SetString(s);
            return octStr;
        }

        public int GetOidMessCount()
        {
            return _oidMess.Count;
        }

        public OidMess GetOidMess(int index)
        {
            return _oidMess[index];
        }

        /// <summary>
        /// The live list: the decoder writes a response into its entries, the agent edits them.
        /// </summary>
        public List<OidMess> GetOidMessAll()
        {
            return _oidMess;
        }

        public void OidMessClear()
        {
            _oidMess.Clear();
        }

        /// <summary>
        /// Adds a decoded binding. The decoder also passes entries of this list when it fills a
        /// response in place; those are not added twice.
        /// </summary>
        public void SetOidMessDirect(OidMess mess)
        {
            if (!_oidMess.Contains(mess))
                _oidMess.Add(mess);
        }

        /// <summary>
        /// Adds a binding to send, with the value data carries.
        /// </summary>
        public void SetOidMess(OidData data)
        {
            var mess = new OidMess();
            mess.Set(data);
            _oidMess.Add(mess);
        }
    }
}
