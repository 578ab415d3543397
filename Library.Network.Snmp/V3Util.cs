using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Library.Network.Snmp
{
    /// <summary>
    /// User-based Security Model helpers: password to key and key localization (RFC 3414 A.2),
    /// HMAC-MD5-96 and HMAC-SHA-96 authentication (RFC 3414 6 and 7), and the salt and IV of
    /// DES-CBC (RFC 3414 8) and AES-128-CFB (RFC 3826).
    /// </summary>
    internal static class V3Util
    {
        private const int KeySelectorAuth = 1;
        internal const int KeySelectorPrivacy = 2;
        private const int PasswordExpansion = 1048576;
        private const int MacLength = 12;

        /// <summary>Local salt counter, started at a random value.</summary>
        private static long _salt = new Random().Next() * 4294967296L + new Random().Next();

        private static HashAlgorithm CreateHash(int authProto)
        {
            switch (authProto)
            {
                case SnmpConfig.ProtoAuthmd5:
                    return MD5.Create();
                case SnmpConfig.ProtoAuthsha1:
                    return SHA1.Create();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Ku: the hash of the password repeated to one megabyte.
        /// </summary>
        private static byte[] PasswordToKey(string password, int authProto)
        {
            var pw = Encoding.UTF8.GetBytes(password);
            using (var hash = CreateHash(authProto))
            {
                var block = new byte[pw.Length * 64];
                for (var i = 0; i < block.Length; i++)
                    block[i] = pw[i % pw.Length];
                // block is a whole number of passwords long, so each pass continues the pattern.
                var done = 0;
                while (done + block.Length <= PasswordExpansion)
                {
                    hash.TransformBlock(block, 0, block.Length, null, 0);
                    done += block.Length;
                }
                hash.TransformFinalBlock(block, 0, PasswordExpansion - done);
                return hash.Hash;
            }
        }

        /// <summary>
        /// Kul = H(Ku || engineID || Ku).
        /// </summary>
        private static byte[] LocalizeKey(byte[] ku, byte[] engineId, int authProto)
        {
            using (var hash = CreateHash(authProto))
            {
                var buf = new byte[ku.Length * 2 + engineId.Length];
                Buffer.BlockCopy(ku, 0, buf, 0, ku.Length);
                Buffer.BlockCopy(engineId, 0, buf, ku.Length, engineId.Length);
                Buffer.BlockCopy(ku, 0, buf, ku.Length + engineId.Length, ku.Length);
                return hash.ComputeHash(buf);
            }
        }

        /// <summary>
        /// Localizes the authentication and privacy passwords to snmp.V3AuthEngineId with the
        /// hash of snmp.V3AuthProto. The privacy key is made with the authentication hash too. An
        /// empty privacy password leaves the privacy key to V3LocalizedPrivacyKey. Returns 0, or -1
        /// without an authentication password or with an unknown protocol.
        /// </summary>
        public static int GenerateKeyedHash(SnmpBase snmp)
        {
            if (string.IsNullOrEmpty(snmp.V3AuthPassword) || CreateHash(snmp.V3AuthProto) == null)
                return -1;

            snmp.V3AuthPasswordKey = LocalizeKey(PasswordToKey(snmp.V3AuthPassword, snmp.V3AuthProto),
                snmp.V3AuthEngineId, snmp.V3AuthProto);
            snmp.V3PrivacyPasswordKey = string.IsNullOrEmpty(snmp.V3PrivacyPassword)
                ? new byte[0]
                : LocalizeKey(PasswordToKey(snmp.V3PrivacyPassword, snmp.V3AuthProto), snmp.V3AuthEngineId,
                    snmp.V3AuthProto);
            return 0;
        }

        /// <summary>
        /// Copies the localized key into key: selector 1 the authentication key, 2 the privacy
        /// key. A key made from a password is used while that password is set, the binary key
        /// (V3Localized*Key) otherwise. Returns the length of the key.
        /// </summary>
        public static int UsmGetKey(ref byte[] key, int selector, SnmpBase snmp)
        {
            byte[] src;
            if (selector == KeySelectorAuth)
                src = string.IsNullOrEmpty(snmp.V3AuthPassword) ? snmp.V3LocalizedAuthKey : snmp.V3AuthPasswordKey;
            else if (selector == KeySelectorPrivacy)
                src = string.IsNullOrEmpty(snmp.V3PrivacyPassword) ? snmp.V3LocalizedPrivacyKey : snmp.V3PrivacyPasswordKey;
            else
                return 0;

            if (key.Length < src.Length)
                key = new byte[src.Length];
            Array.Clear(key, 0, key.Length);
            Buffer.BlockCopy(src, 0, key, 0, src.Length);
            return src.Length;
        }

        /// <summary>
        /// Sets snmp.V3AuthParameters to the first 12 bytes of the HMAC of message, which holds
        /// 12 zero bytes in place of the parameters. Without the authentication flag the
        /// parameters are empty. Returns 0, or -1 for an unknown protocol.
        /// </summary>
        public static int GenerateHmac(byte msgFlag, int authProto, byte[] message, SnmpBase snmp)
        {
            if ((msgFlag & SnmpConstant.SNMP_MSG_FLAGS_AUTH) == 0)
            {
                snmp.V3AuthParameters = new byte[0];
                return 0;
            }

            snmp.V3AuthParameters = new byte[MacLength];
            HMAC hmac;
            switch (authProto)
            {
                case SnmpConfig.ProtoAuthmd5:
                    hmac = new HMACMD5();
                    break;
                case SnmpConfig.ProtoAuthsha1:
                    hmac = new HMACSHA1();
                    break;
                default:
                    return -1;
            }

            var keys = new byte[32];
            UsmGetKey(ref keys, KeySelectorAuth, snmp);
            // MD5 keys are 16 bytes, SHA-1 keys 20.
            var key = new byte[hmac.HashSize / 8];
            Buffer.BlockCopy(keys, 0, key, 0, key.Length);
            using (hmac)
            {
                hmac.Key = key;
                Buffer.BlockCopy(hmac.ComputeHash(message), 0, snmp.V3AuthParameters, 0, MacLength);
            }
            return 0;
        }

        /// <summary>
        /// Makes a new salt, stores it in snmp.V3PrivacyParameters and returns the IV in iv.
        /// DES: salt = engine boots and a local counter; IV = salt XOR the last 8 bytes of the
        /// 16-byte privacy key. AES: salt = a 64-bit local counter; IV = engine boots, engine time
        /// and salt.
        /// </summary>
        public static void GenerateIv(ref byte[] iv, SnmpBase snmp)
        {
            var counter = Interlocked.Increment(ref _salt);
            var salt = new byte[8];

            if (snmp.V3PrivacyProto == SnmpConstant.SNMP_PRIV_DES)
            {
                PutInt32(salt, 0, snmp.V3AuthEngineBoots);
                PutInt32(salt, 4, (int)counter);
                var keys = new byte[32];
                UsmGetKey(ref keys, KeySelectorPrivacy, snmp);
                if (iv.Length != 8)
                    iv = new byte[8];
                for (var i = 0; i < 8; i++)
                    iv[i] = (byte)(salt[i] ^ keys[8 + i]);
            }
            else
            {
                PutInt32(salt, 0, (int)(counter >> 32));
                PutInt32(salt, 4, (int)counter);
                if (iv.Length != 16)
                    iv = new byte[16];
                PutInt32(iv, 0, snmp.V3AuthEngineBoots);
                PutInt32(iv, 4, snmp.V3AuthEngineTime);
                Buffer.BlockCopy(salt, 0, iv, 8, 8);
            }

            snmp.V3PrivacyParameters = salt;
        }

        private static void PutInt32(byte[] buf, int offset, int value)
        {
            buf[offset] = (byte)(value >> 24);
            buf[offset + 1] = (byte)(value >> 16);
            buf[offset + 2] = (byte)(value >> 8);
            buf[offset + 3] = (byte)value;
        }
    }
}
