/*
 * Encrypts a string into hex text and decrypts it again using a key fixed in the class. Encrypt
 * turns the string into UTF-8 bytes, pads the bytes to a multiple of 4 and writes each byte as two
 * hex digits. It then runs each 8-digit block through four key-mixing rounds and adds the byte
 * count as a decimal suffix. Decrypt splits off the suffix, runs the same block routine, which
 * undoes itself, and decodes the bytes back into text.
 */
using System;
using System.Text;

namespace ZENDARIX.Encrypt
{
    public class EncryptAlgorism
    {
        /// <summary>
        /// Encrypt and Decrypt both read this key, so text only decrypts with the same key that
        /// encrypted it.
        /// </summary>
        private readonly string Key = "YOUR_KEY";

        /// <summary>
        /// For example, "abc" has 3 bytes and is padded to "abc0", which gives the hex "61626330".
        /// That is one 8-digit block, so the result is 8 cipher digits followed by "03".
        /// </summary>
        public string Encrypt(string str)
        {
            string strHex;
            //获得加密的密钥
            string strEncryptKey = Key;
            //加密后的字符串
            string strEncrypt = "";
            //把字符串换成UTF-8字节，每个字节一个字符，这样每个字符的编码都不超过255
            str = Encoding.Latin1.GetString(Encoding.UTF8.GetBytes(str));
            //最初的字符长度
            int iLen = str.Length;
            //如果字符的长度不是4的整数倍，则在后面加0补齐
            while (str.Length % 4 != 0)
            {
                // The pad character '0' becomes the hex "30". Decrypt drops it because it keeps
                // only iLen bytes.
                str += '0';
            }
            //对每个字符进行
            int intCode;

            for (int i = 0; i < str.Length; i++)
            {
                //获得字符的编码
                intCode = str[i];
                //如果小于0，则加上256
                if (intCode < 0) intCode += 256;
                //把整数转换成16进制表示的字符串
                strHex = Convert.ToString(intCode, 16);
                //如果不是两位，则插入‘0’
                if (strHex.Length == 1) strHex = strHex.Insert(0, "0");
                //连接字符串
                strEncrypt += strHex;
            }

            // The hex length is a multiple of 8 here, because the byte count is a multiple of 4
            // and each byte gives two digits.
            this.EncryptAndDecrypt(ref strEncrypt, strEncryptKey);
            strHex = iLen.ToString();
            if (iLen < 10) strHex = strHex.Insert(0, "0");
            //在加密字符串后面添加字符串的长度
            str = strEncrypt + strHex;

            return str;
        }

        /// <summary>
        /// The cipher part is always a multiple of 8 digits, so length % 8 is the number of suffix
        /// digits; for example, a 10-character input has the 2-digit suffix "03". A suffix that is
        /// not all digits makes Convert.ToInt32 throw.
        /// </summary>
        public string Decrypt(string str)
        {
            string strHex;
            //得到解密的密钥
            string strEncryptKey = Key;
            //得到字符串原始长度，加密后的字符串是8的整数倍，余下的位数就是长度
            strHex = str.Substring(str.Length - str.Length % 8);
            str = str.Substring(0, str.Length - strHex.Length);
            string strEncrypt;
            int iLen = Convert.ToInt32(strHex);
            //解密
            this.EncryptAndDecrypt(ref str, strEncryptKey);
            //把加密后的字符串截取成原来的长度
            strEncrypt = str.Substring(0, iLen * 2);
            // strEncrypt now holds iLen bytes as hex, with the padding removed.
            str = "";
            //把字符串两个两个地解密，也就是先把两位十六进制的数转换成0-255的整数再转换成字符
            int intCode;

            for (int i = 0; i < iLen; i++)
            {
                strHex = strEncrypt.Substring(i * 2, 2);
                intCode = HexStrToDec(strHex);
                // Each value is 0 to 255, so each char stands for one byte; Latin1 below turns
                // them back into bytes.
                str += (char)intCode;
            }
            //把UTF-8字节换回原来的字符串
            str = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(str));

            return str;
        }

        /// <summary>
        /// For example, the key "abcd" repeats to "abcdabcd", which gives the hex
        /// "6162636461626364". Rotating it left by one digit gives "1626364616263646", which splits
        /// into "1626", "3646", "1626" and "3646".
        /// </summary>
        private void GetEncryptKey(string strKey, out string strKey1, out string strKey2, out string strKey3, out string strKey4)
        {
            //原来的密钥
            string strOldKey = strKey;
            //新的密钥
            string strNewKey = "";
            //将密钥扩充到8位
            while (strKey.Length < 8) strKey += strOldKey;
            //只取密钥的前面8位
            if (strKey.Length > 8) strKey = strKey.Substring(0, 8);
            string strHex;
            int intCode;
            //把密码转换成十六进制的密钥
            for (int i = 0; i < 8; i++)
            {
                // Hex is written without a leading zero, so every key char must lie between 0x10
                // and 0xFF to give exactly 16 digits; fewer digits make the Substring calls below
                // throw.
                intCode = strKey[i];
                if (intCode < 0) intCode += 256;
                strHex = Convert.ToString(intCode, 16);
                strNewKey += strHex;
            }
            //把第一位移到末尾，循环移位
            strHex = strNewKey.Substring(0, 1);
            strNewKey += strHex;
            strKey = strNewKey.Substring(1);
            //分配4个密钥
            strKey1 = strKey.Substring(0, 4);
            strKey2 = strKey.Substring(4, 4);
            strKey3 = strKey.Substring(8, 4);
            strKey4 = strKey.Substring(12, 4);
        }

        /// <summary>
        /// Each round sets L ^= R+k1 and then R ^= L+k2, followed by a byte swap. The key order
        /// (k1,k2),(k3,k4),(k4,k3),(k2,k1), together with the plain swap at the end, makes this
        /// routine its own inverse, so Decrypt uses it unchanged. The input length must be a
        /// multiple of 8, or Substring(0, 8) throws.
        /// </summary>
        private void EncryptAndDecrypt(ref string str, string strKey)
        {
            //分配密钥
            string strKey1, strKey2, strKey3, strKey4;
            string strOldStr = str;
            //字符串的左4位和右4位
            string strLeft, strRight;
            string strTemp;
            GetEncryptKey(strKey, out strKey1, out strKey2, out strKey3, out strKey4);
            str = "";
            while (!string.IsNullOrEmpty(strOldStr))
            {
                //截取8位字符串进行加密运算
                strTemp = strOldStr.Substring(0, 8);
                strOldStr = strOldStr.Substring(8);
                strLeft = strTemp.Substring(0, 4);
                strRight = strTemp.Substring(strTemp.Length - 4);
                //第一次操作
                this.Operation(ref strLeft, ref strRight, strKey1, strKey2);
                //对调加密字符串的左右部分
                this.Exchange(ref strLeft, ref strRight);
                //第二次操作
                this.Operation(ref strLeft, ref strRight, strKey3, strKey4);
                //对调加密字符串的左右部分
                this.Exchange(ref strLeft, ref strRight);
                //第三次操作
                this.Operation(ref strLeft, ref strRight, strKey4, strKey3);
                //对调加密字符串的左右部分
                this.Exchange(ref strLeft, ref strRight);
                //第四次操作
                this.Operation(ref strLeft, ref strRight, strKey2, strKey1);
                //对调加密字符串的左右部分
                strTemp = strLeft;
                // This last swap moves the halves without swapping their bytes; the routine needs
                // it to undo itself.
                strLeft = strRight;
                strRight = strTemp;
                str = str + strLeft + strRight;
            }
        }


        /// <summary>
        /// Each XOR uses the half that was just updated, so the two steps must run in this order.
        /// </summary>
        private void Operation(ref string strLeft, ref string strRight, string strKey1, string strKey2)
        {
            //右加密部分加上第一个密钥
            string strPlus = Plus(strRight, strKey1);
            //左加密部分同第一个处理后的字符串异或
            this.XOr(ref strLeft, strPlus);
            //左加密部分再加上第二个密钥
            strPlus = Plus(strLeft, strKey2);
            //右加密部分同第二个处理后的字符串异或

            this.XOr(ref strRight, strPlus);
        }

        /// <summary>
        /// Adds two 4-digit hex strings digit by digit, modulo 0x10000. The final carry is dropped,
        /// so "ffff" plus "0001" gives "0000".
        /// </summary>
        private string Plus(string str, string strKey)
        {
            string strHex;
            string strTemp = "";
            int iNum1, iNum2;
            //设置进位初值
            int carry = 0;
            //从最右边开始相加运算直到全部完成
            for (int i = str.Length - 1; i >= 0; i--)
            {
                //先把十六进制字符转换成十进制的整数
                iNum1 = this.CharToInt(str[i]);
                iNum2 = this.CharToInt(strKey[i]);
                //两个整数相加
                iNum1 = (iNum1 + iNum2) + carry;
                //如果相加后的整数大于等于16则把结果减去16,进位为1
                if (iNum1 >= 16)
                {
                    iNum1 -= 16;
                    carry = 1;
                }
                else carry = 0;

                //把相加得到的整数转换成十六进制的数字
                strHex = Convert.ToString(iNum1, 16);
                //把转换后得到的数字插入到最左边
                strTemp = strTemp.Insert(0, strHex);
            }

            return strTemp;

        }

        /// <summary>
        /// XORs matching hex digits and writes the result in lowercase; both strings must have the
        /// same length.
        /// </summary>
        private void XOr(ref string str, string strKey)
        {
            string strHex;
            string strTemp = "";
            int iNum1, iNum2;

            for (int i = str.Length - 1; i >= 0; i--)
            {
                //先把十六进制字符转换成十进制的整数
                iNum1 = this.CharToInt(str[i]);
                iNum2 = this.CharToInt(strKey[i]);
                //两个数异或运算
                iNum1 = iNum1 ^ iNum2;
                //再把异或后的整数转成十六进制的数字
                strHex = Convert.ToString(iNum1, 16);
                //把转换后得到的数字插入到最左边
                strTemp = strTemp.Insert(0, strHex);
            }

            str = strTemp;
        }

        /// <summary>
        /// Swaps the halves and reverses the two bytes in each one; for example, left "1234" and
        /// right "abcd" become left "cdab" and right "3412".
        /// </summary>
        private void Exchange(ref string strLeft, ref string strRight)
        {
            string strTemp = strRight;
            string strTempLeft, strTempRight;
            //先取加密字符串左半部分的高位
            strTempLeft = strLeft.Substring(0, 2);
            //再取加密字符串左半部分的低位
            strTempRight = strLeft.Substring(strLeft.Length - 2);
            //把左半部分的高低位互换后作为右半部分
            strRight = strTempRight + strTempLeft;
            //先取加密字符串右半部分的高位
            strTempLeft = strTemp.Substring(0, 2);
            //再取加密字符串右半部分的低位
            strTempRight = strTemp.Substring(strTemp.Length - 2);
            //把右半部分的高低位互换后作为左半部分
            strLeft = strTempRight + strTempLeft;
        }

        /// <summary>
        /// Reads two hex digits as one byte; for example, "3f" gives 3*16+15 = 63.
        /// </summary>
        private int HexStrToDec(string str)
        {
            int iNum1, iNum2;
            //进行高位十六进制字符的转换
            char ch = str[0];
            //进行低位十六进制字符的转换
            char ch2 = str[1];
            iNum1 = this.CharToInt(ch);
            iNum2 = this.CharToInt(ch2);
            //合并两个整数得到结果
            return (iNum1 * 16 + iNum2);

        }
        private int CharToInt(char ch)
        {
            switch (ch)
            {
                case 'F':
                case 'f':
                    return 15;
                case 'E':
                case 'e':
                    return 14;
                case 'D':
                case 'd':
                    return 13;
                case 'C':
                case 'c':
                    return 12;
                case 'B':
                case 'b':
                    return 11;
                case 'A':
                case 'a':
                    return 10;
                default:
                    // Digits 0 to 9 fall through to here; any other character makes
                    // Convert.ToInt32 throw a FormatException.
                    return Convert.ToInt32(ch.ToString());
            }
        }

    }
}
