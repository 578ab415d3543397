using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BelriRo.Utils.CommonLib.Utility
{
    /// <summary>
    /// Encrypted form of a settings value, written to the ini file as "key.ciphertext=".
    /// The value is encrypted with AES-256 (CBC, PKCS7). The AES key and an HMAC-SHA256 key are
    /// derived from the key text of the CipherKey attribute with PBKDF2 (SHA-256) and a random
    /// salt, so the same value never gives the same text twice. The portable string is Base64 of
    /// version byte, salt, IV, cipher bytes and the HMAC over everything before it; a changed
    /// text or a different key makes Load throw.
    /// </summary>
    public class CipherString
    {
        private const byte FormatVersion = 1;
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int MacSize = 32;
        private const int AesKeySize = 32;
        private const int Iterations = 10000;

        private byte[] _salt;
        private byte[] _iv;
        private byte[] _mac;

        /// <summary>
        /// The encrypted bytes of the value, set by EncryptString or Load.
        /// </summary>
        public byte[] CryptoString { get; private set; }

        /// <summary>
        /// Encrypts plainText with a fresh salt and IV; GetPortableString then gives the text to
        /// store.
        /// </summary>
        public void EncryptString(string plainText, string cryptKey)
        {
            _salt = RandomBytes(SaltSize);
            _iv = RandomBytes(IvSize);
            var keys = DeriveKeys(cryptKey, _salt);
            using (var aes = CreateAes(keys.Item1, _iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                CryptoString = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }

            _mac = ComputeMac(keys.Item2, Body());
        }

        /// <summary>
        /// Base64 text of the encrypted value, safe for one ini line.
        /// </summary>
        public string GetPortableString()
        {
            if (CryptoString == null)
            {
                throw new InvalidOperationException("Nothing has been encrypted.");
            }

            return Convert.ToBase64String(Body().Concat(_mac).ToArray());
        }

        /// <summary>
        /// Reads a portable string written by GetPortableString. Throws FormatException when the
        /// text is not in that form and CryptographicException when it was not written with
        /// cryptKey or was changed.
        /// </summary>
        public void Load(string portableString, string cryptKey)
        {
            var all = Convert.FromBase64String(portableString.Trim());
            if (all.Length < 1 + SaltSize + IvSize + MacSize + 16 || all[0] != FormatVersion)
            {
                throw new FormatException("Not an encrypted settings value.");
            }

            var body = all.Take(all.Length - MacSize).ToArray();
            var mac = all.Skip(all.Length - MacSize).ToArray();
            var salt = body.Skip(1).Take(SaltSize).ToArray();
            var keys = DeriveKeys(cryptKey, salt);
            if (!FixedTimeEquals(mac, ComputeMac(keys.Item2, body)))
            {
                throw new CryptographicException("The encrypted settings value does not match its key.");
            }

            _salt = salt;
            _iv = body.Skip(1 + SaltSize).Take(IvSize).ToArray();
            CryptoString = body.Skip(1 + SaltSize + IvSize).ToArray();
            _mac = mac;
        }

        /// <summary>
        /// Decrypts bytes loaded by Load (or made by EncryptString) back to the value.
        /// </summary>
        public string DecryptString(byte[] cryptoString, string cryptKey)
        {
            var keys = DeriveKeys(cryptKey, _salt);
            using (var aes = CreateAes(keys.Item1, _iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                var plain = decryptor.TransformFinalBlock(cryptoString, 0, cryptoString.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private byte[] Body()
        {
            return new[] { FormatVersion }.Concat(_salt).Concat(_iv).Concat(CryptoString).ToArray();
        }

        private static Tuple<byte[], byte[]> DeriveKeys(string cryptKey, byte[] salt)
        {
            using (var kdf = new Rfc2898DeriveBytes(cryptKey ?? string.Empty, salt, Iterations, HashAlgorithmName.SHA256))
            {
                var bytes = kdf.GetBytes(AesKeySize + MacSize);
                return Tuple.Create(bytes.Take(AesKeySize).ToArray(), bytes.Skip(AesKeySize).ToArray());
            }
        }

        private static Aes CreateAes(byte[] key, byte[] iv)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            aes.IV = iv;
            return aes;
        }

        private static byte[] ComputeMac(byte[] key, byte[] data)
        {
            using (var hmac = new HMACSHA256(key))
            {
                return hmac.ComputeHash(data);
            }
        }

        private static bool FixedTimeEquals(byte[] a, byte[] b)
        {
            var diff = a.Length ^ b.Length;
            for (var i = 0; i < a.Length && i < b.Length; i++)
            {
                diff |= a[i] ^ b[i];
            }

            return diff == 0;
        }

        private static byte[] RandomBytes(int size)
        {
            var bytes = new byte[size];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            return bytes;
        }
    }
}
