/*
 * Turns a DesEntity into an encrypted license string and back. CreateLicString serializes the
 * entity to XML text, DES-encrypts its UTF-8 bytes and Base64-encodes the result; DecryptLicString
 * reverses those steps and deserializes the XML. Encrypt and Decrypt build the DES key and IV the
 * same way from the caller's key and iv strings, so a string only decrypts with the same pair that
 * created it.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace ZENDARIX.Encrypt.DES
{
    public partial class HHEncryption
    {

        private static string Decrypt_Source(string encryptedString, string key, string iv)
        {
            int length = int.Parse(encryptedString.Substring(0, encryptedString.Length - 2)) * 2;
            byte[] encryptedBytes = Convert.FromBase64String(encryptedString);
            byte[] keyBytes = new UTF8Encoding().GetBytes(md5(key).Substring(0, 8));
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = keyBytes;
                des.IV = new UTF8Encoding().GetBytes(iv);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                        cryptoStream.FlushFinalBlock();
                        return Encoding.UTF8.GetString(memoryStream.ToArray()).Substring(0, length);
                    }
                }
            }
        }

        /// <summary>
        /// Takes iv before key, while DecryptLicString takes key before iv, so callers must pass
        /// the arguments in different orders.
        /// </summary>
        public static string CreateLicString(DesEntity entity, string iv, string key)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DesEntity));
                xmlSerializer.Serialize(memoryStream, entity);
                // GetBuffer returns the whole internal buffer, which can be longer than the data
                // written, so the length limits decoding to the serialized bytes.
                string text = Encoding.UTF8.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                return HHEncryption.Encrypt(text, key, iv);
            }
        }
        /// <summary>
        /// Any failure, such as bad Base64, a wrong key or iv, or malformed XML, is caught and
        /// returned as null, so callers must check for null.
        /// </summary>
        public static DesEntity DecryptLicString(string desString, string key, string iv)
        {
            DesEntity result;
            try
            {
                result = (DesEntity)new XmlSerializer(typeof(DesEntity)).Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(HHEncryption.Decrypt(desString, key, iv))));
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the MD5 digest as 32 lowercase hex characters; for example, "abc" gives
        /// 900150983cd24fb0d6963f7d28e17f72.
        /// </summary>
        private static string md5(string str)
        {
            return Convert.ToHexStringLower(MD5.HashData(new UTF8Encoding().GetBytes(str)));
        }

        private static string Encrypt(string text, string key, string iv)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] textBytes = new UTF8Encoding().GetBytes(text);
                // The first 8 hex characters are ASCII, so they always give exactly the 8 bytes a
                // DES key needs; for example, the key "abc" becomes the bytes of "90015098".
                des.Key = new UTF8Encoding().GetBytes(md5(key).Substring(0, 8));
                // The iv string must encode to exactly 8 UTF-8 bytes, because DES rejects an IV of
                // any other length.
                des.IV = new UTF8Encoding().GetBytes(iv);
                using (ICryptoTransform cryptoTransform = des.CreateEncryptor())
                {
                    // The provider's default settings are CBC mode and PKCS7 padding, so the
                    // output length is the next multiple of 8 bytes above the input length.
                    return Convert.ToBase64String(cryptoTransform.TransformFinalBlock(textBytes, 0, textBytes.Length));
                }
            }
        }

        /// <summary>
        /// With a wrong key or iv, TransformFinalBlock usually throws on invalid padding;
        /// DecryptLicString catches that exception.
        /// </summary>
        private static string Decrypt(string text, string key, string iv)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] encryptedBytes = Convert.FromBase64String(text);
                des.Key = new UTF8Encoding().GetBytes(md5(key).Substring(0, 8));
                des.IV = new UTF8Encoding().GetBytes(iv);
                using (ICryptoTransform cryptoTransform = des.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(cryptoTransform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length));
                }
            }
        }

    }
}
