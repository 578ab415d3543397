/*
 * Holds the SNMP v1 and v3 settings for one agent: enable flags, community strings, port, engine
 * id, and the v3 user, protocols, passwords and keys. While the key type is Default, the setters
 * for user name, protocols, passwords and context name ignore the given value and store fixed
 * defaults instead, so the key type should be chosen before these values are set. The two hex key
 * string setters parse their text into the matching byte arrays, which stay public fields.
 */
using System;

namespace Library.Network.Snmp
{
    public class SnmpConfig
    {
        /// <summary>
        /// Default is the only member the setters in this class test; while it is the current key
        /// type, given values are replaced with fixed ones.
        /// </summary>
        public enum SnmpV3KeyType
        {
            Default = 0,
            Password = 1,
            BinaryKey = 2,
            /// <summary>Passwords given as plain text: the same as Password.</summary>
            PlainText = Password,
            /// <summary>Not yet chosen; the agent treats it as Password.</summary>
            Undefine = -1,
        }

        // Protocol numbers of V3AuthProto and V3PrivacyProto.
        public const int ProtoAuthmd5 = 1;
        public const int ProtoAuthsha1 = 2;
        public const int ProtoDES = 3;
        public const int ProtoAes = 4;

        public bool Snmpv1Enable = false;
        public bool Snmpv3Enable = false;

        private string _userName = string.Empty;
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                // The value is stored first and then overwritten, so under Default any value, even
                // null, ends as the fixed name.
                if (_keyType == SnmpV3KeyType.Default) _userName = "admin";
            }
        }

        private int _v3AuthProto = ProtoAuthmd5;
        public int V3AuthProto
        {
            get { return _v3AuthProto; }
            set
            {
                // Under Default this is always ProtoAuthmd5 (1); any other key type stores the
                // value unchecked, so numbers outside 1 to 4 pass through.
                _v3AuthProto = _keyType == SnmpV3KeyType.Default ? ProtoAuthmd5 : value;
            }
        }

        private int _v3PrivacyProto = ProtoDES;
        public int V3PrivacyProto
        {
            get { return _v3PrivacyProto; }
            set
            {
                // Same rule as V3AuthProto, with ProtoDES (3) as the forced value.
                _v3PrivacyProto = _keyType == SnmpV3KeyType.Default ? ProtoDES : value;
            }
        }

        public int V3AuthEngineBoots = 0;
        public int V3AuthEngineTime = 0;

        /// <summary>
        /// Starts as Password, so the other setters keep given values until KeyType becomes
        /// Default.
        /// </summary>
        private SnmpV3KeyType _keyType = SnmpV3KeyType.Password;
        public SnmpV3KeyType KeyType
        {
            get { return _keyType; }
            set
            {
                if (_keyType == SnmpV3KeyType.Default)
                {
                    V3AuthProto = ProtoAuthmd5;
                    V3PrivacyProto = ProtoDES;
                    AuthenticationPassword = "access";
                    PrivacyPassword = "access";
                    UserName = "admin";
                    ContextName = string.Empty;
                    return;
                }
                _keyType = value;
            }
        }

        private string _authenticationPassword = string.Empty;
        public string AuthenticationPassword
        {
            get { return _authenticationPassword; }
            set
            {
                _authenticationPassword = _keyType == SnmpV3KeyType.Default ? "access" : value;
            }
        }

        private string _privacyPassword = string.Empty;
        public string PrivacyPassword
        {
            get { return _privacyPassword; }
            set
            {
                _privacyPassword = _keyType == SnmpV3KeyType.Default ? "access" : value;
            }
        }

        private string _authenticationBinaryKeyString;
        public string AuthenticationBinaryKeyString
        {
            get { return _authenticationBinaryKeyString; }
            set
            {
                // Only 40 hex characters (a 20-byte key) or 32 (a 16-byte key) are accepted; any
                // other length returns and leaves the old string and key unchanged.
                if ((value.Length != 40) && (value.Length != 32)) return;
                _authenticationBinaryKeyString = value;
                // A new array replaces the old one, so references taken earlier keep the previous
                // key.
                AuthenticationBinaryKey = _authenticationBinaryKeyString.Length == 40 ? new byte[20] : new byte[16];
                for (int index = 0; index < (_authenticationBinaryKeyString.Length / 2); index++)
                {
                    var keyBinaryString = _authenticationBinaryKeyString.Substring(index * 2, 2);
                    // Each pair of hex digits becomes one byte, for example "1F" gives 31; a
                    // non-hex pair makes Convert.ToInt32 throw FormatException after the string is
                    // stored and earlier bytes are written.
                    AuthenticationBinaryKey[index] = (byte)Convert.ToInt32(keyBinaryString, 16);
                }
            }
        }

        /// <summary>
        /// Holds 20 bytes until a key string is set, then 20 or 16 to match its length.
        /// </summary>
        public byte[] AuthenticationBinaryKey = new byte[20];

        private string _privacyBinaryKeyString;
        public string PrivacyBinaryKeyString
        {
            get { return _privacyBinaryKeyString; }
            set
            {
                // Same length rule and hex parsing as the authentication key, filling
                // PrivacyBinaryKey instead.
                if ((value.Length != 40) && (value.Length != 32)) return;
                _privacyBinaryKeyString = value;
                PrivacyBinaryKey = _privacyBinaryKeyString.Length == 40 ? new byte[20] : new byte[16];
                for (int index = 0; index < (_privacyBinaryKeyString.Length / 2); index++)
                {
                    var keyBinaryString = _privacyBinaryKeyString.Substring(index * 2, 2);
                    PrivacyBinaryKey[index] = (byte)Convert.ToInt32(keyBinaryString, 16);
                }
            }
        }

        public byte[] PrivacyBinaryKey = new byte[20];

        private string _contextName = string.Empty;
        public string ContextName
        {
            get { return _contextName; }
            // Under Default the context is always empty, whatever is given.
            set { _contextName = _keyType == SnmpV3KeyType.Default ? string.Empty : value; }
        }

        public string WriteCommunity { get; set; } = "internal";
        public string ReadCommunity { get; set; } = "public";
        /// <summary>
        /// 161 is the standard port an SNMP agent listens on.
        /// </summary>
        public int SnmpPort = 161;
        public byte[] EngineId = new byte[12];
    }
}
