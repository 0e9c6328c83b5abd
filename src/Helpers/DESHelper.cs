/*
 * Encrypts and decrypts strings with DES in its default CBC mode, using the ASCII bytes of one
 * fixed key string as both key and IV. Encrypt produces hyphen-separated hex text, and Decrypt
 * only accepts exactly that form.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Zalrilia.PC.Common.Helpers 
{
    /// <summary>
    /// DES加密/解密类。
    /// </summary>
    public class DESHelper
    {
        /// <summary>
        /// Its ASCII bytes become both Key and IV, so it must encode to exactly the 8 bytes DES
        /// requires, or the property setters throw.
        /// </summary>
        private static readonly string _key = "CHANGEME";
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="sourceString">加密字符串</param>
        /// <returns></returns>
        public static string Encrypt(string sourceString)
        {
            try
            {
                byte[] sourceBytes = Encoding.UTF8.GetBytes(sourceString);
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Key = ASCIIEncoding.ASCII.GetBytes(_key);
                des.IV = ASCIIEncoding.ASCII.GetBytes(_key);
                ICryptoTransform desEncrypt = des.CreateEncryptor();
                // With the default PKCS7 padding, the output is rounded up to whole 8-byte blocks,
                // so even an empty string yields one block.
                byte[] result = desEncrypt.TransformFinalBlock(sourceBytes, 0, sourceBytes.Length);
                // BitConverter.ToString writes upper-case hex pairs joined by '-'; for example,
                // bytes 0x0A and 0xFF become "0A-FF".
                return BitConverter.ToString(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="encryptedString">待解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string encryptedString)
        {
            try
            {
                // Splitting on '-' reverses BitConverter.ToString. An empty or malformed string
                // fails in byte.Parse with a FormatException, and a byte count that is not a
                // multiple of 8 fails in TransformFinalBlock.
                string[] sInput = encryptedString.Split("-".ToCharArray());
                byte[] data = new byte[sInput.Length];
                for (int i = 0; i < sInput.Length; i++)
                {
                    data[i] = byte.Parse(sInput[i], System.Globalization.NumberStyles.HexNumber);
                }
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Key = ASCIIEncoding.ASCII.GetBytes(_key);
                des.IV = ASCIIEncoding.ASCII.GetBytes(_key);

                ICryptoTransform desDecrypt = des.CreateDecryptor();
                byte[] result = desDecrypt.TransformFinalBlock(data, 0, data.Length);
                return Encoding.UTF8.GetString(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
