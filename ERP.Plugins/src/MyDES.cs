/*
 * Encrypts and decrypts strings with DES, using one 8-character key as both the key and the IV. On
 * the way out, UTF-8 text becomes Base64; on the way in, the reverse. Both directions write
 * through a CryptoStream into a MemoryStream, and each call builds its own provider from the
 * stored key.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ERP.Plugins
{
    /// <summary>
    /// MyDES 的加密解密操作类
    /// </summary>
    public class MyDES
    {
        /// <summary>
        /// 默认Key键
        /// </summary>
        private string m_strDefaultKey = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strKey">加密密码(8位)</param>
        public MyDES(string strKey="")
        {
            // Keys are cut or padded with # to 8 characters, e.g. ab becomes ab plus six # signs.
            int keyLen = 8;
            if (strKey == "")
                m_strDefaultKey = "DES_KEY_PLACEHOLDER";
            else
                m_strDefaultKey = strKey;
            if (m_strDefaultKey.Length > keyLen)
            {
                m_strDefaultKey = m_strDefaultKey.Substring(0, keyLen);
            }
            else
            {
                m_strDefaultKey = m_strDefaultKey.PadRight(keyLen, '#');
            }

        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pToEncrypt">要加密的字符串</param>
        /// <returns></returns>
        public string Encrypt(string pToEncrypt)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
                // ASCII encoding turns each non-ASCII character into '?', so different keys can
                // produce the same bytes. The Key setter also rejects known weak DES keys with a
                // CryptographicException.
                des.Key = ASCIIEncoding.ASCII.GetBytes(m_strDefaultKey);
                des.IV = ASCIIEncoding.ASCII.GetBytes(m_strDefaultKey);
                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    cs.FlushFinalBlock();
                    cs.Close();
                }
                // ToArray still works after the CryptoStream has closed ms, which is why the bytes
                // are read after the using block.
                string str = Convert.ToBase64String(ms.ToArray());
                ms.Close();
                return str;
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pToDecrypt">要解密的字符串</param>
        /// <returns></returns>
        public string Decrypt(string pToDecrypt)
        {
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = ASCIIEncoding.ASCII.GetBytes(m_strDefaultKey);
                des.IV = ASCIIEncoding.ASCII.GetBytes(m_strDefaultKey);
                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // FlushFinalBlock removes and checks the padding, so a wrong key or damaged
                    // input normally throws CryptographicException here.
                    cs.FlushFinalBlock();
                    cs.Close();
                }

                string str = Encoding.UTF8.GetString(ms.ToArray());
                ms.Close();
                return str;
            }
        }
    }
}
