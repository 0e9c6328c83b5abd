/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the digest as 32 uppercase hex
 * characters with no separators; a null input throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;
namespace Zalrilia.PC.Common.Helpers
{
    /// <summary>
    /// MD5加密算法类
    /// </summary>
    public class MD5Helper
    {
        public static string Encrypt(string source)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(source);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] resultBytes = md5.ComputeHash(bytes);
            return BitConverter.ToString(resultBytes).Replace("-", "");
        }
    }
}
