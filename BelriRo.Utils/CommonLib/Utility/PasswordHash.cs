using System;
using System.Security.Cryptography;

namespace BelriRo.Utils.CommonLib.Utility
{
    /// <summary>
    /// Salted hash of the lock password, stored in the ini file as "lock.password.hash=" so the
    /// password itself is never kept. PBKDF2 with SHA-256; the portable string is
    /// "pbkdf2-sha256$iterations$salt$hash" with Base64 salt and hash, which stays within the
    /// printable ASCII rule of the lock.password key.
    /// </summary>
    public class PasswordHash
    {
        private const string Scheme = "pbkdf2-sha256";
        private const int SaltSize = 16;
        private const int HashSize = 32;
        private const int Iterations = 10000;

        private int _iterations;
        private byte[] _salt;
        private byte[] _hash;

        /// <summary>
        /// Hashes password with a new random salt.
        /// </summary>
        public void Create(string password)
        {
            _iterations = Iterations;
            _salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(_salt);
            }

            _hash = Derive(password, _salt, _iterations);
        }

        public string GetPortableString()
        {
            if (_hash == null)
            {
                throw new InvalidOperationException("No password has been hashed.");
            }

            return string.Join("$", Scheme, _iterations, Convert.ToBase64String(_salt), Convert.ToBase64String(_hash));
        }

        /// <summary>
        /// Checks password against a portable string made by GetPortableString. A string that is
        /// not in that form never matches.
        /// </summary>
        public static bool Verify(string password, string portableString)
        {
            var parts = (portableString ?? string.Empty).Split('$');
            if (parts.Length != 4 || parts[0] != Scheme || !int.TryParse(parts[1], out var iterations) || iterations <= 0)
            {
                return false;
            }

            try
            {
                var salt = Convert.FromBase64String(parts[2]);
                var hash = Convert.FromBase64String(parts[3]);
                var actual = Derive(password, salt, iterations);
                // Every byte is compared so the time taken does not tell where a mismatch is.
                var diff = hash.Length ^ actual.Length;
                for (var i = 0; i < hash.Length && i < actual.Length; i++)
                {
                    diff |= hash[i] ^ actual[i];
                }

                return diff == 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static byte[] Derive(string password, byte[] salt, int iterations)
        {
            using (var kdf = new Rfc2898DeriveBytes(password ?? string.Empty, salt, iterations, HashAlgorithmName.SHA256))
            {
                return kdf.GetBytes(HashSize);
            }
        }
    }
}
