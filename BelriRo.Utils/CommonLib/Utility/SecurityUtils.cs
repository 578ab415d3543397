using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BelriRo.Utils.CommonLib.Utility
{
    public static class SecurityUtils
    {
        /// <summary>
        /// MD5 of the UTF-8 bytes of input as 32 upper-case hex digits. Used as an identifier
        /// (machine IDs, profile names), not for security.
        /// </summary>
        public static string GetMd5Hexa(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
                return string.Concat(hash.Select(b => b.ToString("X2")));
            }
        }
    }
}
