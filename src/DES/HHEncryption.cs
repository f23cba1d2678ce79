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
            string text = encryptedString;
            text = text.Substring(0, text.Length - 2);
            int num = int.Parse(text) * 2;
            text = encryptedString;
            byte[] array = Convert.FromBase64String(text);
            byte[] bytes = new UTF8Encoding().GetBytes(md5(key).Substring(0, 8));
            using (DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider())
            {
                dESCryptoServiceProvider.Key = bytes;
                dESCryptoServiceProvider.IV = new UTF8Encoding().GetBytes(iv);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(array, 0, array.Length);
                        cryptoStream.FlushFinalBlock();
                        return Encoding.UTF8.GetString(memoryStream.ToArray()).Substring(0, num);
                    }
                }
            }
        }

        public static string CreateLicString(DesEntity entity, string iv, string key)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DesEntity));
                xmlSerializer.Serialize(memoryStream, entity);
                string text = Encoding.UTF8.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                return HHEncryption.Encrypt(text, key, iv);
            }
        }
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

        private static string md5(string str)
        {
            return Convert.ToHexStringLower(MD5.HashData(new UTF8Encoding().GetBytes(str)));
        }

        private static string Encrypt(string text, string key, string iv)
        {
            using (DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider())
            {
                byte[] array = new UTF8Encoding().GetBytes(text);
                dESCryptoServiceProvider.Key = new UTF8Encoding().GetBytes(md5(key).Substring(0, 8));
                dESCryptoServiceProvider.IV = new UTF8Encoding().GetBytes(iv);
                using (ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateEncryptor())
                {
                    return Convert.ToBase64String(cryptoTransform.TransformFinalBlock(array, 0, array.Length));
                }
            }
        }

        private static string Decrypt(string text, string key, string iv)
        {
            using (DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider())
            {
                byte[] array = Convert.FromBase64String(text);
                dESCryptoServiceProvider.Key = new UTF8Encoding().GetBytes(md5(key).Substring(0, 8));
                dESCryptoServiceProvider.IV = new UTF8Encoding().GetBytes(iv);
                using (ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(cryptoTransform.TransformFinalBlock(array, 0, array.Length));
                }
            }
        }

    }
}
