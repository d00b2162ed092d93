/*
 * Builds outgoing command frames on top of SerialPortBase. It also offers static helpers that turn
 * IPv4 addresses into integers, byte arrays and text and back, and turn hex text into bytes.
 * SendData wraps the payload in a fixed header and a trailing check byte and hands it to SendCmd.
 * Int2IP and IP2Int are inverse big-endian conversions, with the first octet in the top byte.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;

namespace WelriNex.Protocal
{
    public class BasicOptions : SerialPortBase
    {
        public BasicOptions()
        {
     
        }

        /// <summary>
        /// 公共发送指令函数
        /// </summary>
        /// <param name="sendCmd">功能码</param>
        /// <param name="sendData">数据内容</param>
        /// <returns>是否发送成功</returns>
        public bool SendData(byte sendCmd, byte[] sendData)
        {
            // Frame layout: 5A A5, command, F0, length, payload, check byte. Command 0x10 with
            // {0x01, 0x02} builds 5A A5 10 F0 02 01 02 followed by the check byte, eight bytes in
            // all.
            bool cmdFlg = false;
            if (sendData == null)
            {
                return false;
            }
            int dataLen = sendData.Length;
            byte[] sendParam = new byte[6 + dataLen];
            sendParam[0] = 0x5A;
            sendParam[1] = 0xA5;
            sendParam[2] = sendCmd;
            sendParam[3] = 0xF0;
            // Only the low eight bits of the length are stored, so a 300-byte payload is marked as
            // 44 (0x2C).
            sendParam[4] = (Byte)(sendData.Length & 0xFF);
            Array.Copy(sendData, 0, sendParam, 5, sendData.Length);
            // GetCheck receives the whole frame while its last byte is still zero.
            sendParam[5 + dataLen] = GetCheck(sendParam);
            // A failed send is reported on the console and false is returned.
            cmdFlg = SendCmd(sendParam);
            if (!cmdFlg)
            {
                Console.Write("SerialPortBase发送指令函数执行报错！！！");
                return cmdFlg;
            }
            return cmdFlg;
        }

        /// <summary>
        /// 整型数据转换为IP地址数据格式
        /// </summary>
        /// <param name="ipCode">uint 整型数据</param>
        /// <returns></returns>
        public static string Int2IP(uint ipCode)
        {
            byte b1 = (byte)((ipCode & 0xFF000000) >> 24);
            byte b2 = (byte)((ipCode & 0x00FF0000) >> (8 * 2));
            byte b3 = (byte)((ipCode & 0x0000FF00) >> (8 * 1));
            byte b4 = (byte)(ipCode & 0x000000FF);
            string ip = string.Format("{0}.{1}.{2}.{3}", b1, b2, b3, b4);
            return ip;
        }

        /// <summary>
        /// byte数组转换为IP地址数据格式
        /// </summary>
        /// <param name="receiveData">byte数组</param>
        /// <returns></returns>
        public static string ByteArray2IP(ref byte[] receiveData)
        {
            // Needs at least four bytes; any after the fourth are ignored.
            string ip = string.Format("{0}.{1}.{2}.{3}", receiveData[0], receiveData[1], receiveData[2], receiveData[3]);
            return ip;
        }

        /// <summary>
        /// IP地址数据格式转换为整型数据格式
        /// </summary>
        /// <param name="ipStr">字符串IP地址</param>
        /// <returns></returns>
        public static uint IP2Int(string ipStr)
        {
            string[] arrayStr = ipStr.Split('.');
            return ((((((0xFFFFFF00 | (byte.Parse(arrayStr[3]))) & 0xFFFF00FF)
                | (uint.Parse(arrayStr[2]) << 8)) & 0xFF00FFFF)
                    | (uint.Parse(arrayStr[1]) << (8 * 2))) & 0x00FFFFFF) | uint.Parse(arrayStr[0]) << (8 * 3);
        }

        /// <summary>
        /// IP地址转化为byte数据格式
        /// </summary>
        /// <param name="ipStr">IP地址</param>
        /// <returns></returns>
        public static bool IP2Byte(string ipStr, out byte[] receiveData)
        {
            receiveData = new byte[4];
            Array.Clear(receiveData, 0, receiveData.Length);
            // Fewer than four parts, or a part outside 0-255, lands in the catch and returns
            // false; octets parsed before the error stay in the array. Parts after the fourth are
            // ignored.
            try
            {
                string[] arrayStr = ipStr.Split('.');
                receiveData[0] = byte.Parse(arrayStr[0]);
                receiveData[1] = byte.Parse(arrayStr[1]);
                receiveData[2] = byte.Parse(arrayStr[2]);
                receiveData[3] = byte.Parse(arrayStr[3]);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        public static bool checkIP(string ip)
        {
            try
            {
                // Accepts whatever IPAddress.Parse accepts, IPv6 included, so it is not limited to
                // the dotted-quad form that Calc.CheckIPandPort requires.
                IPAddress.Parse(ip);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 字符串转换为byte数组型
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] strToToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            // An odd digit count gets a trailing space so the last substring still has two
            // characters; it is trimmed, so the lone digit is read as one byte.
            if ((hexString.Length % 2) != 0)
                hexString += " ";

            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {

                // With the pad, "1 23" becomes "123 " and gives {0x12, 0x03}.
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Trim(), 16);
            }

            return returnBytes;
        }

        /// <summary>
        /// 字符串按指定编码转换为16进制字符串
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encode"></param>
        /// <param name="spanString"></param>
        /// <returns></returns>
        public static string StringToHexString(string s, Encoding encode, string spanString)
        {
            byte[] b = encode.GetBytes(s);//按照指定编码将string编程字节数组
            string result = string.Empty;
            for (int i = 0; i < b.Length; i++)//逐字节变为16进制字符，以spanString隔开
            {
                // Output is lowercase and unpadded, with the separator after every byte: {0x41,
                // 0x0A} with " " gives "41 a ".
                result += Convert.ToString(b[i], 16) + spanString;
            }
            return result;
        }







    }
}
