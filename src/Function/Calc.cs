/*
 * Converts between integers, bytes and their hex or decimal text, and checks input text.
 * NegativeToHexString and the two-argument HexStringToNegative are inverse 16-bit two's-complement
 * conversions, built by flipping the digits of binary strings. The other splitters and joiners
 * work big-endian, high byte first. BytesToHexStr and HexStrToBytes form a round trip through
 * spaced hex, and the IP validators return false instead of throwing. FormMove holds only Win32
 * constants and imports for dragging a window.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace WelriNex.Function
{
    /// <summary>
    /// 计算类
    /// </summary>
    public class Calc
    {

        ///<summary>
        /// 负整数转16进制字符串
        /// </summary>
        /// <param name="iNumber"></param>
        /// <returns></returns>
        public static string NegativeToHexString(int iNumber)
        {
            // Non-negative input skips the branch and returns this empty string, not "0" or a hex
            // digit.
            string result = string.Empty;
            if (iNumber<0)
            {
                // Two's complement by hand: write the magnitude in binary, flip every digit, then
                // add one. For -256: 256 is 0000000100000000, flipped it is 1111111011111111
                // (0xFEFF), plus one gives 0xFF00, so the result is "FF00". For -1 the result is
                // "FFFF".
                iNumber = -iNumber;
                string Binary = string.Empty;
                // PadLeft only pads, so a magnitude wider than 16 bits keeps all its digits and is
                // flipped over that full width.
                char[] BinaryArray = Convert.ToString(iNumber, 2).PadLeft(16, '0').ToArray();
                foreach (char item in BinaryArray)
                {
                    // Each bit is inverted here.
                    if (item == '0')
                    {
                        //0->1
                        Binary += "1";
                    }
                    else
                    {
                        //1->0
                        Binary += "0";
                    }
                }
                // The result is not padded, and its letters are made uppercase to match the other
                // hex output here.
                result = Convert.ToString(Convert.ToInt32(Binary, 2) + 1, 16).ToUpper();
            }
            return result;
        }
        ///<summary>
        /// 16进制字符串转负整数
        /// </summary>
        /// <param name="strNumber"></param>
        /// <returns></returns>
        public static Int32 HexStringToNegative(string strNumber)
        {
            // Only values above 0x7F are read as negative; 0 through 0x7F all return 0, not their
            // own value.
            int result = 0;
            int iNumber = Convert.ToInt32(strNumber,16);
            if (iNumber>0x7F)
            {
                // Reverses NegativeToHexString over 8 bits: subtract one, flip every digit,
                // negate. "FF" gives 254, which is 11111110, flipped to 00000001, so the result is
                // -1. "80" gives 127, flipped to 10000000, so the result is -128.
                int iNum = (iNumber-1);
                string Binary = string.Empty;
                char[] BinaryArray = Convert.ToString(iNum, 2).PadLeft(8, '0').ToArray();
                foreach (char item in BinaryArray)
                {
                    if (item == '0')
                    {
                        //0->1
                        Binary += "1";
                    }
                    else
                    {
                        //1->0
                        Binary += "0";
                    }
                }
                result =-Convert.ToInt32(Binary, 2);
            }
            return result;
        }

        ///<summary>
        /// 组合成Int32
        /// </summary>
        /// <param name="strHigh"></param>
        /// <param name="strLow"></param>
        /// <returns></returns>
        public static Int32 HexStringToNegative(string strHigh, string strLow)
        {
            int result = 0;
            // A low part of any length other than two gets a "0" in front, so "1" and "5" become
            // "105", not "15". A three-digit result also gets a "0" in front: "0105".
            string str = strLow.Length == 2 ? strHigh + strLow : strHigh + "0" + strLow;
            str = str.Length == 3 ? "0" + str : str;
            // Values above 0x7FFF are read as 16-bit two's complement: "FF","FF" gives -1 and
            // "FF","00" gives -256. Values 0x7FFF and below return 0.
            int iNumber = Convert.ToInt32(str, 16);
            if (iNumber > 0x7FFF)
            {
                // Same steps as the 8-bit overload over 16 digits, so this reverses
                // NegativeToHexString: -32768 gives "8000", and "80","00" gives back -32768.
                int iNum = (iNumber - 1);
                string Binary = string.Empty;
                char[] BinaryArray = Convert.ToString(iNum, 2).PadLeft(16, '0').ToArray();
                foreach (char item in BinaryArray)
                {
                    if (item == '0')
                    {
                        //0->1
                        Binary += "1";
                    }
                    else
                    {
                        //1->0
                        Binary += "0";
                    }
                }
                result = -Convert.ToInt32(Binary, 2);
            }
            return result;
        }

        /// <summary>
        /// 将整型数分解为一个长度为2的Byte数组，分别表示高Byte、低Byte
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public static byte[] HexStringToByte(int tmp)
        {
            // High byte first, taken from the lowest 16 bits; higher bits are masked away. 0x1234
            // gives {0x12, 0x34}, and -1 gives {0xFF, 0xFF} because the mask is applied after the
            // arithmetic shift.
            byte[] b = { Convert.ToByte(tmp >> 8 & 0xff), Convert.ToByte(tmp & 0xff) };
            return b;
        }

        /// <summary>
        /// 将整型数分解为一个长度为3的Byte数组
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public static byte[] HexToByteThree(long tmp)
        {
            // Big-endian lowest 24 bits: 0x123456 gives {0x12, 0x34, 0x56}.
            byte[] b = { Convert.ToByte(tmp >> 16 & 0xff), Convert.ToByte(tmp >> 8 & 0xff), Convert.ToByte(tmp & 0xff) };
            return b;
        }

        /// <summary>
        /// 将整型数分解为一个长度为4的Byte数组
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public static byte[] HexToByteFour(long tmp)
        {
            // Big-endian lowest 32 bits; anything above bit 31 of the long is dropped.
            byte[] b = { Convert.ToByte(tmp >> 24 & 0xff), Convert.ToByte(tmp >> 16 & 0xff), Convert.ToByte(tmp >> 8 & 0xff), Convert.ToByte(tmp & 0xff) };
            return b;
        }

        /// <summary>
        ///  将byte数组型转化为字符串
        /// </summary>
        /// <param name="bytHigh"></param>
        /// <param name="byLow"></param>
        /// <returns></returns>
        public static string ByteToHexString(byte bytHigh, byte byLow)
        {

            // The low byte is padded to two digits so it keeps its place. 0x01 and 0x05 join as
            // "105", which is 0x0105 and is returned as the decimal text "261"; without the pad it
            // would read as 0x15.
            string strHigh = Convert.ToString(bytHigh, 16);
            string strlow = Convert.ToString(byLow, 16).Length == 1 ? "0" + Convert.ToString(byLow, 16) : Convert.ToString(byLow, 16);
            string Result = Convert.ToInt32(strHigh + strlow, 16).ToString();
            return Result;
        }
        /// <summary>
        ///  将byte数组型4byte转化为字符串
        /// </summary>
        /// <param name="byt1"></param>
        /// <param name="by2"></param>
        /// <param name="by3"></param>
        /// <param name="by4"></param>
        /// <returns></returns>
        public static string ByteToHexString(byte byt1, byte by2, byte by3, byte by4)
        {

            // Joins four bytes, high first, and returns decimal text. The parse reads eight hex
            // digits as a signed 32-bit value, so a first byte of 0x80 or more gives a negative
            // number: FF FF FF FF returns "-1".
            string str1 = Convert.ToString(byt1, 16);
            string str2 = Convert.ToString(by2, 16).Length == 1 ? "0" + Convert.ToString(by2, 16) : Convert.ToString(by2, 16);
            string str3 = Convert.ToString(by3, 16).Length == 1 ? "0" + Convert.ToString(by3, 16) : Convert.ToString(by3, 16);
            string str4 = Convert.ToString(by4, 16).Length == 1 ? "0" + Convert.ToString(by4, 16) : Convert.ToString(by4, 16);
            return Convert.ToInt32(str1 + str2 + str3 + str4, 16).ToString();
        }

        /// <summary>
        ///  将字符串8转化为byte数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StringToByte(string str)
        {
            byte[] bytes = new byte[4];
            // The input must hold at least eight characters. Each pair is parsed as decimal,
            // unlike the hex readers here, so "01020304" gives {1, 2, 3, 4} and a pair such as
            // "0A" throws a FormatException.
            string str1 = str.Substring(0, 2);
            string str2 = str.Substring(2, 2);
            string str3 = str.Substring(4, 2);
            string str4 = str.Substring(6, 2);
            bytes[0] = Convert.ToByte(str1);
            bytes[1] = Convert.ToByte(str2);
            bytes[2] = Convert.ToByte(str3);
            bytes[3] = Convert.ToByte(str4);
            return bytes;
        }



        /// <summary>
        /// 将8位16进制数分解为一个长度为4的Byte数组
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public static byte[] HexStringToByte(long tmp)
        {
            byte[] b = new byte[4];
            // Gives lowercase hex without padding, which is then widened to eight digits: 0x1234
            // becomes "00001234" and gives {0x00, 0x00, 0x12, 0x34}.
            string str = Convert.ToString(tmp, 16);
            if (str.Length < 8)
            {
                while (8 - str.Length > 0)
                {
                    str = "0" + str;
                }
            }

            string str1 = str.Substring(0, 2);
            string str2 = str.Substring(2, 2);
            string str3 = str.Substring(4, 2);
            string str4 = str.Substring(6, 2);
            b[0] = Convert.ToByte(str1,16);
            b[1] = Convert.ToByte(str2, 16);
            b[2] = Convert.ToByte(str3, 16);
            b[3] = Convert.ToByte(str4, 16);
            return b;
        }

        /// <summary>
        /// 将10位十六进制字符串分解为一个长度为5的Byte数组
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        public static byte[] HexTenStringToFiveByte(string tmp)
        {
            byte[] b = new byte[5];
            if (tmp.Length < 10)
            {
                // Left-padded to ten characters, with each pair parsed as hex, so "123"
                // becomes "0000000123" and gives {0, 0, 0, 0x01, 0x23}.
                while (10 - tmp.Length > 0)
                {
                    tmp = "0" + tmp;
                }
            }

            // Only the first ten characters are read; longer input is not trimmed.
            string str1 = tmp.Substring(0, 2);
            string str2 = tmp.Substring(2, 2);
            string str3 = tmp.Substring(4, 2);
            string str4 = tmp.Substring(6, 2);
            string str5 = tmp.Substring(8, 2);
            b[0] = Convert.ToByte(str1, 16);
            b[1] = Convert.ToByte(str2, 16);
            b[2] = Convert.ToByte(str3, 16);
            b[3] = Convert.ToByte(str4, 16);
            b[4] = Convert.ToByte(str5, 16);
            return b;
        }
        /// <summary>
        /// 判断是否为数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumber(string str)
        {
            // Tests one character at a time, so only ASCII 0-9 pass. An empty string never enters
            // the loop and returns true.
            Regex reg1 = new Regex(@"^[0-9]*$");
            bool isNum = true;
            for (int i = 0; i < str.Length; i++)
            {
                if (!reg1.IsMatch(str[i].ToString()))
                {
                    isNum = false;
                    break;
                }
            }
            return isNum;
        }
        /// <summary>
        /// base64 进行一次加密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Encrypt(string value)
        {
            // Returns the Base64 of the string's bytes in Encoding.Default. Decrypt undoes it, so
            // text round-trips only when both calls see the same default encoding and that
            // encoding can represent every character.
            byte[] bytes = Encoding.Default.GetBytes(value);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// 进行一次解密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Decrypt(string value)
        {
            // Throws a FormatException when the input is not valid Base64.
            byte[] bytes = Convert.FromBase64String(value);
            return Encoding.Default.GetString(bytes);
        }
        /// <summary>
        /// 验证IP和端口
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool CheckIPandPort(string ip, string port)
        {
            // Missing values fail before any parsing.
            if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(port))
            {
                return false;
            }

            try
            {
                // The port must parse as a number from 0 to 65535. The address must be a dotted quad
                // with each octet from 0 to 255, and leading zeros such as "01" are allowed.
                ushort.Parse(port);
                return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
            }
            catch
            {
                // A port that is not numeric or is out of range ends up here and returns false.
                return false;
            }
        }
        /// <summary>
        /// 验证子网掩码和默认网关
        /// </summary>
        /// <param name="subnetMask"></param>
        /// <param name="defaultGateway"></param>
        /// <returns></returns>
        public static bool CheckSMandDG(string subnetMask, string defaultGateway)
        {
            if (string.IsNullOrEmpty(subnetMask) || string.IsNullOrEmpty(defaultGateway))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(subnetMask, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$")
                    && Regex.IsMatch(defaultGateway, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
            }
            catch
            {
                return false;
            }
        }

        //将Byte数组转换为对应的16进制字符串
        public static string BytesToHexStr(byte[] bytes)
        {
            StringBuilder returnStr = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // 2是两位，前的0表示不足两位时钱空格补0，X表示转换为16进制,三位写4;
                // Each byte gives two uppercase digits and a space, the last one included, so
                // {0x6F, 0x00} gives "6F 00 ". HexStrToBytes reads this format back.
                returnStr.Append(bytes[i].ToString("X2") + " ");
            }
            return returnStr.ToString();
        }

        /// <summary>
        /// 字符串直接转Byte数组，十六进制格式，如"6F 00 69"->6F0069
        /// </summary>
        /// <param name="hexStr"></param>
        /// <returns></returns>
        public static byte[] HexStrToBytes(string hexStr)
        {
            string tmpHexStr = hexStr.Replace(" ", "");
            // Length / 2 rounds down, so an odd digit count drops the final digit: "6F 00 6" gives
            // {0x6F, 0x00}. strToToHexByte in BasicOptions keeps that digit instead.
            byte[] tmpBytes = new byte[tmpHexStr.Length / 2];
            for (int i = 0; i < tmpBytes.Length; i++)
            {
                string tmpStr = tmpHexStr.Substring(i * 2, 2);
                tmpBytes[i] = byte.Parse(tmpStr, System.Globalization.NumberStyles.HexNumber);
            }
            return tmpBytes;
        }

        /// <summary>
        /// 将Byte数组转换为对应的16进制字符串,收报文用的
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteToHexString(byte[] bytes)
        {
            // Null input gives an empty string instead of throwing.
            string returnStr = string.Empty;
            if (bytes != null)
            {
                // Adds no separators, unlike BytesToHexStr: {0x6F, 0x00} gives "6F00".
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // 2是两位，前的0表示不足两位时钱空格补0，X表示转换为16进制,三位写4;
                    sb.Append(bytes[i].ToString("X2") );

                }
                returnStr = sb.ToString();
            }
            return returnStr;
        }

        public static int GetIntegerSomeBit(int sourcePara,int  mark)
        {
            // Bit 0 is the lowest: 10 (binary 1010) gives 1 with mark 1 and 0 with mark 0. C# uses
            // only the low five bits of an int shift count, so mark 32 reads bit 0.
            return (sourcePara >> mark) & 1;
        }










    }

    /// <summary>
    /// 窗体拖动所需的系统调用
    /// </summary>
    public class FormMove
    {
        /// <summary>
        /// Win32 message and command codes. ReleaseCapture followed by SendMessage(handle,
        /// WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0) lets Windows move a window as if its caption were
        /// being dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        public const int WM_SYSCOMM = 0x0202;
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

    }



}
