/*
 * Encrypts and decrypts strings with Rijndael, using a 16-character key and a fixed IV, converting
 * UTF-8 text to Base64 and back. The constructor fixes the key length once. Both methods build a
 * fresh algorithm from the same key and IV, so text encrypted by one instance decrypts only with
 * an instance made from the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace ERP.Plugins
{
    /// <summary>
    /// AES实现加解密的算法
    /// AES 短于DES,安全性比DES更好更安全,而且将来的更大主流,但计算比DES大
    /// </summary>
    public class MyAES
    {
        /// <summary>
        /// 默认加解密Key键
        /// </summary>
        private string m_DefalutKey = "";

        /// <summary>
        /// 加解密构造函数
        /// </summary>
        /// <param name="strKey">加密密钥(16位))</param>
        public MyAES(string strKey="")
        {
            // Keys are cut or padded with % to 16 characters, so abc becomes abc plus 13 % signs.
            // The length counts characters, not bytes: UTF-8 writes non-ASCII characters as
            // several bytes, and the Key setter accepts only 16, 24 or 32 bytes.
            int keyLen = 16;
            if (strKey == "")
                m_DefalutKey = "AES_KEY_PLACEHOLDER";
            else
                m_DefalutKey = strKey;
            if (m_DefalutKey.Length > keyLen)
            {
                m_DefalutKey = m_DefalutKey.Substring(0, keyLen);
            }
            else
            {
                m_DefalutKey = m_DefalutKey.PadRight(keyLen, '%');
            }
        }

        /// <summary>
        /// Fixed 16-byte IV shared by Encrypt and Decrypt, matching the 128-bit block size.
        /// Changing it makes the first block of existing ciphertext decrypt wrongly.
        /// </summary>
        static byte[] _key1 = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                         0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="plainText">要加密的字符串</param>
        /// <returns>加密后字符串</returns>
        public string Encrypt(string plainText)
        {
            // Rijndael.Create defaults to CBC mode with PKCS7 padding, so the output is the input
            // padded to a multiple of 16 bytes.
            SymmetricAlgorithm sa = Rijndael.Create();
            byte[] inputByteArray = Encoding.UTF8.GetBytes(plainText);
            sa.Key = UTF8Encoding.UTF8.GetBytes(m_DefalutKey);
            sa.IV = _key1;
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, sa.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            byte[] result = ms.ToArray();
            cs.Close();
            ms.Close();
            return Convert.ToBase64String(result);
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pToDecrypt">要解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public string Decrypt(string pToDecrypt)
        {
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
            SymmetricAlgorithm sa = Rijndael.Create();
            sa.Key = UTF8Encoding.UTF8.GetBytes(m_DefalutKey);
            sa.IV = _key1;

            // Plaintext is never longer than the ciphertext, so a buffer of that size is enough;
            // the loop reads until the stream ends, and readLength holds the real length. Bad
            // Base64 throws FormatException, and a wrong key usually throws CryptographicException
            // on the padding.
            byte[] byteArray = new byte[inputByteArray.Length];
            MemoryStream ms = new MemoryStream(inputByteArray);
            CryptoStream cs = new CryptoStream(ms, sa.CreateDecryptor(), CryptoStreamMode.Read);
            int readLength = 0, n;
            while ((n = cs.Read(byteArray, readLength, byteArray.Length - readLength)) > 0)
                readLength += n;
            cs.Close();
            ms.Close();
            return UTF8Encoding.UTF8.GetString(byteArray, 0, readLength);
        }
    }

}
