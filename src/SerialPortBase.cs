/*
 * Drives a device over the one serial port held in Global.Sp. OpenPort configures and opens that
 * port from string settings and attaches com_DataReceived, SendCmd writes raw frames, and
 * ClosePort shuts the port. Incoming bytes collect in a single list, buffer, which is scanned for
 * frames laid out as a two-byte header, a command byte, a byte at index 3, a payload length, the
 * payload and a sum check byte, so each frame is the payload length plus 6 bytes. Each frame that
 * passes the check goes to TranslateCommand2, which picks an AnalysisAck decoder by the command
 * byte and writes the result into Global fields. Set replies become bool flags and read replies
 * become strings.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using WelriNex.Const;
using WelriNex.Log;
using System.Collections.Generic;
namespace WelriNex
{
    /// <summary>
    /// Holds only the receive buffer itself. The port and every decoded result live in static
    /// Global fields, so all instances of this class share one port and one set of results.
    /// </summary>
    public class SerialPortBase
    {

        /// <summary>
        /// Accumulates bytes across DataReceived events so that a frame split over several reads
        /// can be joined again. Parsed or discarded bytes are always removed from the front. The
        /// 4096 is only the starting capacity, and the list grows past it as needed.
        /// </summary>
        private List<byte> buffer = new List<byte>(4096);                 // 默认分配1个页面大小的缓冲区

        public SerialPortBase()
        {

        }

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="pi">串口相关参数</param>
        /// <param name="errString">错误信息描述</param>
        /// <returns></returns>
        public bool OpenPort(PortInfo pi, ref string errString)
        {
            // Returns true only when the port reports IsOpen after Open(). Any exception from
            // parsing or opening is logged, its message is copied into errString and false is
            // returned. On success errString is left as the caller passed it.
            bool result = false;
            // An open port is closed first because SerialPort does not allow PortName to change
            // while the port is open. This also lets a caller run OpenPort again to reconfigure a
            // running port.
            if (WelriNex.Const.Global.Sp.IsOpen)
            {
                WelriNex.Const.Global.Sp.Close(); // 关闭串口
            }
            try
            {
                WelriNex.Const.Global.Sp.PortName = pi.com; // 串口初始化
                // int.Parse throws FormatException on a non-numeric or empty baud or data-bits
                // string. That exception lands in the catch below, and the method returns false
                // with the message in errString.
                WelriNex.Const.Global.Sp.BaudRate = int.Parse(pi.baud);//串口波特率
                WelriNex.Const.Global.Sp.DataBits = int.Parse(pi.byteSize); //设置数据位
                // Writes and reads never time out.
                WelriNex.Const.Global.Sp.WriteTimeout = SerialPort.InfiniteTimeout; //设置超时读取时间
                WelriNex.Const.Global.Sp.ReadTimeout = SerialPort.InfiniteTimeout; //设置超时读取时间
                // A threshold of 1 raises DataReceived as soon as any byte is waiting.
                // com_DataReceived therefore often sees only part of a frame and relies on buffer
                // to join the pieces.
                WelriNex.Const.Global.Sp.ReceivedBytesThreshold = 1;

                // Only the exact strings None, Odd, Even and Mark match a case. Anything else,
                // including null or a value in different letter case, selects Space parity.
                switch (pi.parity)//设置串口的校验位
                {
                    case "None":
                        WelriNex.Const.Global.Sp.Parity = Parity.None;
                        break;
                    case "Odd":
                        WelriNex.Const.Global.Sp.Parity = Parity.Odd;
                        break;
                    case "Even":
                        WelriNex.Const.Global.Sp.Parity = Parity.Even;
                        break;
                    case "Mark":
                        WelriNex.Const.Global.Sp.Parity = Parity.Mark;
                        break;
                    default:
                        WelriNex.Const.Global.Sp.Parity = Parity.Space;
                        break;
                }

                // Unlike parity, an unmatched stop-bits string falls through to default. The
                // port's current StopBits setting is then left unchanged.
                switch (pi.stopBits)//设置串口的停止位
                {
                    case "One":
                        WelriNex.Const.Global.Sp.StopBits = StopBits.One;
                        break;
                    case "Two":
                        WelriNex.Const.Global.Sp.StopBits = StopBits.Two;
                        break;
                    case "OnePointFive":
                        WelriNex.Const.Global.Sp.StopBits = StopBits.OnePointFive;
                        break;
                    default:
                        break;
                }

                //绑定事件
                WelriNex.Const.Global.Sp.DataReceived -= new SerialDataReceivedEventHandler(com_DataReceived);
                // Removing the handler before adding it keeps exactly one subscription when
                // OpenPort runs more than once on this instance. Without the removal, every
                // received byte would be appended and parsed once per subscription.
                WelriNex.Const.Global.Sp.DataReceived += new SerialDataReceivedEventHandler(com_DataReceived);

                // Open throws if the named port does not exist or cannot be opened. That exception
                // skips the IsOpen check and is handled by the catch.
                WelriNex.Const.Global.Sp.Open();     //  打开串口

                if (WelriNex.Const.Global.Sp.IsOpen)     // 打开是否成功
                {
                    result = true;
                    LogHelper.LogInfo("Open serial port succeed!");  // 记录
                }
                else
                {
                    result = false;
                    LogHelper.LogInfo("Open serial port fail!");   // 记录
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(string.Format("Unhandled exception occurred: exception type: {0}\r\nexception message: {1}\r\nexception information：{2}\r\n",
                    ex.GetType().Name, ex.Message, ex.StackTrace));

                // errString is assigned only on this failure path.
                errString = ex.Message;
                return false;
            }

            return result;
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <returns></returns>
        public bool ClosePort(ref string str)
        {
            // Returns true when the port was already closed or when Close completed. An exception
            // from Close is logged and gives false. The str argument is not assigned anywhere in
            // this method.
            bool ret = false;
            if (WelriNex.Const.Global.Sp.IsOpen)
            {
                try
                {
                    WelriNex.Const.Global.Sp.Close();              // 关闭串口
                    LogHelper.LogError("Close serial port");
                    ret = true;
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(string.Format("Unhandled exception occurred: exception type: {0}\r\nexception message: {1}\r\nexception information：{2}\r\n",
                    ex.GetType().Name, ex.Message, ex.StackTrace));
                    return false;
                }

            }
            else
                ret = true;
            return ret;
        }

        /// <summary>
        /// 串口通信的二进制转十六进制
        /// </summary>
        /// <param name="bytes">要通信的Byte</param>
        /// <returns>转化后的16进制的数据</returns>
        public static string BytesToHexStr(byte[] bytes)
        {
            // Each byte becomes two upper-case hex digits followed by one space, so {0x5A, 0x0D}
            // gives "5A 0D " with a trailing space. An empty array gives an empty string.
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("X2") + " ");
            }
            return sb.ToString();
        }
        public static byte GetCS(byte[] sourceFrame)
        {
            // XOR of every byte, the last one included. For example, 01 02 03 gives 01^02 = 03,
            // then 03^03 = 00. An empty array gives 0. The receive path compares frames against
            // GetCheck, not this value.
            byte result = 0;
            for (int i = 0; i < sourceFrame.Length; i++)
            {
                result ^= sourceFrame[i];
            }
            return result;
        }

        /// <summary>
        /// Checksum used on received frames: the sum modulo 256 of every byte except the last,
        /// which is the slot where the check byte itself sits. For example, 5A A5 01 18 01 00 sums
        /// to 0x119, so the check byte is 0x19. An empty or one-byte array gives 0.
        /// </summary>
        public static byte GetCheck(byte[] sourceFram)
        {
            int checkInt = 0;
            for (int i = 0; i < sourceFram.Length-1; i++)
            {
                // Masking after each addition keeps checkInt within 0 to 255, so Convert.ToByte
                // below never overflows.
                checkInt = (checkInt + sourceFram[i]) & 0xFF;
            }
            return Convert.ToByte(checkInt);
        }
        /// <summary>
        /// 数据发送函数
        /// </summary>
        /// <param name="sendData">发送数据</param>
        /// <returns></returns>
        public bool SendCmd(byte[] sendData)
        {
            // Sends the whole array in one Write call, then logs it as spaced hex to the frame log
            // and to the console with a local timestamp. Returns true once Write returns without
            // throwing, and false after a logged exception.
            bool bRet = false;
            if (!WelriNex.Const.Global.Sp.IsOpen)     //串口没有打开
            {
                MessageBox.Show("Please open serial port...", "Warn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bRet = false;
            }

            try
            {
                // Write has no time limit here because OpenPort set WriteTimeout to
                // SerialPort.InfiniteTimeout.
                WelriNex.Const.Global.Sp.Write(sendData, 0, sendData.Length);
                string str = BytesToHexStr(sendData);
                LogHelper.LogFrame("Send Bytes：  " + str);
                Console.WriteLine(DateTime.Now.ToString("yyyy年MM月dd日HH时mm分ss秒") + ":  " + str);
                bRet = true;
            }

            catch (Exception ex)
            {
                LogHelper.LogError(string.Format("Unhandled exception occurred: exception type: {0}\r\nexception message: {1}\r\nexception information：{2}\r\n",
                    ex.GetType().Name, ex.Message, ex.StackTrace));
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// SerialPort raises DataReceived on a secondary thread, not the UI thread. The whole
        /// parse, TranslateCommand2 and the Global fields it writes therefore run on that thread.
        /// </summary>
        private void com_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int rcvLen = 0;
                int depLen = 0;
                byte[] rcvBuf = null;
                int n = WelriNex.Const.Global.Sp.BytesToRead; //先记录下来，避免某种原因，人为的原因，操作几次之间时间长，缓存不一致
                // Returns early when nothing is waiting. This can happen when an earlier event has
                // already read the bytes that raised this one.
                if (n <= 0)
                {
                    return;
                }
                byte[] buf = new byte[n];   //声明一个临时数组存储当前来的串口数据
                WelriNex.Const.Global.Sp.Read(buf, 0, n);//读取缓冲数据

                // New bytes go after any partial frame left over from earlier events, so scanning
                // always starts at the oldest byte not yet consumed.
                buffer.AddRange(buf);
                depLen = buffer.Count;
                //最少七个字节
                while (buffer.Count >= 7)
                {
                    //1.确定帧头
                    if (((buffer[0] & 0x0f) == 0x0a) && ((buffer[0] & 0xf0) >= 0x50)
                        && ((buffer[1] & 0x0f) == 0x05) && (((buffer[1] & 0xf0) >= 0xa0) && ((buffer[1] & 0xf0) <= 0xf0)))
                    {
                        // The header test above passes byte 0 when its low nibble is A and its
                        // high nibble is 5 to F (0x5A to 0xFA). It passes byte 1 when its low
                        // nibble is 5 and its high nibble is A to F (0xA5 to 0xF5), so 5A A5
                        // qualifies. Byte 4 is then read as the payload length.
                        rcvLen = buffer[4];
                        //2.4+ 2 = 6 包含头尾长度
                        if (buffer.Count < (rcvLen + 6))
                        {
                            // The buffer does not yet hold the declared length. Everything is left
                            // in place so the next event can append the rest and the header is
                            // tested again.
                            break;
                        }
                        // One frame of length + 6 bytes is taken; bytes after it stay in the buffer
                        // for the next pass of the loop.
                        rcvBuf = new byte[rcvLen + 6];       //存储整帧数据
                        // depLen now holds the frame length, for example 7 for a set reply with
                        // payload length 1 or 38 for a length of 0x20. It drives both the copy and
                        // the position of the check byte at depLen - 1.
                        depLen = rcvLen + 6;             //需要删除的数据长度
                        buffer.CopyTo(0, rcvBuf, 0, depLen);

                        string str = BytesToHexStr(rcvBuf);
                        // The frame is logged before its checksum is tested, so the frame log also
                        // lists frames that later fail the check.
                        LogHelper.LogFrame("Received via serial port:   " + str);
                        // The frame is removed before the checksum test, so a frame that fails the
                        // check is not rescanned byte by byte from its second byte.
                        buffer.RemoveRange(0, depLen); //从缓冲区中移除

                        //校验CRC
                        if (GetCheck(rcvBuf) != rcvBuf[depLen - 1])
                        {
                            LogHelper.LogFrame("CRC check is failed:   " + str);
                            // The bad frame is dropped and the loop goes on with the bytes after it.
                            continue;
                        }

                        // A frame that passes the check is decoded on this same thread. The loop
                        // then continues in case another whole frame already follows in the
                        // buffer.
                        TranslateCommand2(rcvBuf);
                        continue;

                    }
                    else                                       //非完整帧，丢弃
                    {
                        // No acceptable header sits at the front. One byte is dropped and the test
                        // is repeated, sliding forward until a header lines up or fewer than 7
                        // bytes remain.
                        buffer.RemoveAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while reading or parsing is logged here instead of leaving
                // the event handler. Bytes still in buffer are scanned again on the next event.
                LogHelper.LogFrame("error:Recv Exception：   " + ex.Message);
            }
        }
        public void TranslateCommand2(byte[] recvBuf)
        {
            // strIp receives the output of every single-string decoder. For set replies it gets
            // status text that is not stored anywhere.
            string strIp = "";
            string strMac1 = "";
            string strMac2 = "";
            string strMac3 = "";
            string strMac4 = "";
            string strMac5 = "";
            string strMac6 = "";

            // Byte 2 of the frame is the command code. A value with no matching case reaches
            // default and is ignored.
            switch ((WelriNex.Const.Global.CMD_LOW)recvBuf[2])
            {
                case WelriNex.Const.Global.CMD_LOW.SetIp: //设置IP地址
                    if (!AnalysisAckSetIP(recvBuf, ref strIp))
                    {
                        // The set flags are written on both outcomes, so after a SetIp reply setIP
                        // reflects that reply rather than an earlier one. A failed read, by
                        // contrast, leaves the matching Global string at its previous value.
                        WelriNex.Const.Global.setIP = false;
                        Console.Write("设置IP AnalysisAckSetIP执行错误！！！");
                        break;
                    }
                    else
                    {
                    WelriNex.Const.Global.setIP = true;
                    Console.Write("设置IP AnalysisAckSetIP执行成功！！！");break;
                    }
                case WelriNex.Const.Global.CMD_LOW.GetIp: //读取IP地址
                    if (!AnalysisAckGetIP(recvBuf, ref strIp))
                    {
                        Console.Write("读取IP执行错误！！！");
                        break;
                    }
                    else
                    {
                        WelriNex.Const.Global.strGetIP = strIp;
                        Console.Write("读取IP执行成功！！！");
                        break;
                    } 
                case WelriNex.Const.Global.CMD_LOW.SetMask: //设置子网掩码
                    if (!AnalysisAckSetSubMask(recvBuf, ref strIp))
                    {
                        WelriNex.Const.Global.setSubMask = false;
                        Console.Write("设置Mask AnalysisAckSetSubMask执行错误！！！");
                        break;
                    }
                    else
                    {
                        WelriNex.Const.Global.setSubMask = true;
                        Console.Write("设置Mask AnalysisAckSetSubMask执行成功！！！");
                    break;
                    }
                case WelriNex.Const.Global.CMD_LOW.GetMask: //读取子网掩码
                    if (!AnalysisAckGetSubMask(recvBuf, ref strIp))
                    {

                        Console.Write("读取子网掩码执行错误！！！");
                        break;
                    }
                    else
                    {
                    WelriNex.Const.Global.strSubMask = strIp;
                    Console.Write("读取子网掩码执行成功！！！");
                    break;
                    }
                case WelriNex.Const.Global.CMD_LOW.SetMac: //设置MAC地址(6个字节)
                    if (!AnalysisAckSetMacAdd(recvBuf, ref strIp))
                    {
                        WelriNex.Const.Global.setMac = false;
                            Console.Write("设置Mac AnalysisAckSetMacAdd执行错误！！！");
                        break;
                    }
                    else
                    {
                        WelriNex.Const.Global.setMac = true;
                        Console.Write("设置Mac AnalysisAckSetMacAdd执行成功！！！");
                    break;
                    }
                case WelriNex.Const.Global.CMD_LOW.GetMac: //读取MAC地址(6个字节)
                    if (!AnalysisAckGetMacAdd(recvBuf, ref strMac1, ref strMac2, ref strMac3, ref strMac4, ref strMac5, ref strMac6))
                    {
                        Console.Write("读取MAC执行错误！！！");
                        break;
                    }
                    else
                    {
                        // Convert.ToString(b, 16) drops leading zeros and uses lower case, so 0x0A
                        // arrives as "a". PadLeft turns it into "0a", and 0x00 becomes "00".
                        WelriNex.Const.Global.strMac1 = strMac1.PadLeft(2, '0');
                        WelriNex.Const.Global.strMac2 = strMac2.PadLeft(2, '0');
                        WelriNex.Const.Global.strMac3 = strMac3.PadLeft(2, '0');
                        WelriNex.Const.Global.strMac4 = strMac4.PadLeft(2, '0');
                        WelriNex.Const.Global.strMac5 = strMac5.PadLeft(2, '0');
                        WelriNex.Const.Global.strMac6 = strMac6.PadLeft(2, '0');
                        Console.Write("读取MAC执行成功！！！");
                    break;
                    }
                case WelriNex.Const.Global.CMD_LOW.SetSN: //设置SN
                    if (!AnalysisAckSetSN(recvBuf, ref strIp))
                        {
                        WelriNex.Const.Global.setSN = false;
                        Console.Write("设置SN AnalysisAckSetSN执行错误！！！");
                            break;
                        }
                        else
                        {
                        WelriNex.Const.Global.setSN = true;
                        Console.Write("设置SN AnalysisAckSetSN执行成功！！！");
                        break;
                        }
                case WelriNex.Const.Global.CMD_LOW.GetSN: //读取SN
                    if (!AnalysisAckGetSN(recvBuf, ref strIp))
                        {
                            Console.Write("读取SN执行错误！！！");
                            break;
                        }
                        else
                        {
                            WelriNex.Const.Global.strSN = strIp;
                            Console.Write("读取SN执行成功！！！");
                            break;
                        }
                case WelriNex.Const.Global.CMD_LOW.SetSnmpIp: //设置SNMP IP
                    if (!AnalysisAckSetSnmpIP(recvBuf, ref strIp))
                        {
                        WelriNex.Const.Global.setSNMP = false;
                        Console.Write("设置SNMP IP AnalysisAckSetSnmpIP执行错误！！！");
                            break;
                        }
                        else
                        {
                        WelriNex.Const.Global.setSNMP = true;
                        Console.Write("设置SNMP IP AnalysisAckSetSnmpIP执行成功！！！");
                        break;
                        }
                case WelriNex.Const.Global.CMD_LOW.GetSnmpIp://读取SNMP IP
                    if (!AnalysisAckGetSnmpIP(recvBuf, ref strIp))
                        {
                            Console.Write("读取SNMP IP执行错误！！！");
                            break;
                        }
                        else
                        {
                            WelriNex.Const.Global.strSNMP = strIp;
                            Console.Write("读取SNMP IP执行成功！！！");
                            break;
                        }
                case WelriNex.Const.Global.CMD_LOW.SetDefaultGateway: //设置Default gateway
                    if (!AnalysisAckSetDefaultGateway(recvBuf, ref strIp))
                        {
                        WelriNex.Const.Global.setDG = false;
                        Console.Write("设置Default gateway AnalysisAckSetDefaultGateway执行错误！！！");
                         break;
                        }
                            
                        else
                        {
                        WelriNex.Const.Global.setDG = true;
                        Console.Write("设置Default gateway AnalysisAckSetDefaultGateway执行成功！！！");
                        break;
                        }
                case WelriNex.Const.Global.CMD_LOW.GetDefaultGateway://读取默认网关
                if (!AnalysisAckGetDefaultGateway(recvBuf, ref strIp))
                {
                    Console.Write("读取默认网关执行错误！！！");
                    break;
                }
                else
                {
                    WelriNex.Const.Global.strDG = strIp;
                    Console.Write("读取默认网关执行成功！！！");
                    break;
                }
                case WelriNex.Const.Global.CMD_LOW.SetLightSN: //设置光机SN
                    if (!AnalysisAckSetLightSN(recvBuf, ref strIp))
                    {
                        WelriNex.Const.Global.setLightSN = false;
                        Console.Write("设置Light SN AnalysisAckSetSN执行错误！！！");
                        break;
                    }
                    else
                    {
                        WelriNex.Const.Global.setLightSN = true;
                        Console.Write("设置Light SN AnalysisAckSetSN执行成功！！！");
                        break;
                    }
                case WelriNex.Const.Global.CMD_LOW.GetLightSN: //读取光机SN
                    if (!AnalysisAckGetLightSN(recvBuf, ref strIp))
                    {
                        Console.Write("读取Light SN执行错误！！！");
                        break;
                    }
                    else
                    {
                        WelriNex.Const.Global.strLightSN = strIp;
                        Console.Write("读取Light SN执行成功！！！");
                        break;
                    }

                default:
                    break;
            }
        }
        /// <summary>
        /// 接受返回来的消息
        /// </summary>
        /// <returns></returns>
        private bool sp_DataReceived(out byte[] rcvData)       //接收返回消息
        {
            // A polling counterpart to com_DataReceived. It reads whatever is waiting at the
            // moment of the call and returns true, with rcvData set, only when the buffered data
            // passes the check. It shares buffer with the event handler and has no try/catch, so
            // exceptions from the port reach the caller.
            bool ret = false;
            int depLen = 0;
            rcvData = null;
            byte[] rcvBuf = null;

            // When nothing is waiting, the array is empty and the read takes nothing. The loop
            // below then works only on bytes already left in buffer.
            byte[] buf = new byte[WelriNex.Const.Global.Sp.BytesToRead];       //声明一个临时数组存储当前来的串口数据
            WelriNex.Const.Global.Sp.Read(buf, 0, buf.Length);        //读取缓冲数据
            string str = BytesToHexStr(buf);

            LogHelper.LogFrame("Buffer received by serial port:   " + str);
            // Bytes left in buffer here can be consumed later by com_DataReceived, and bytes left
            // by that handler can be consumed here.
            buffer.AddRange(buf);
            depLen = buffer.Count;
            //最少七个字节
            while (buffer.Count >= 7)
            {
                //1.确定帧头
                if (((buffer[0] & 0x0f) == 0x0a) && ((buffer[0] & 0xf0) >= 0x50)
                    && ((buffer[1] & 0x0f) == 0x05) && (((buffer[1] & 0xf0) >= 0xa0) && ((buffer[1] & 0xf0) <= 0xf0)))
                {
                   if (buffer.Count >= 7)
                        {
                            // Unlike the event path, this takes every buffered byte from the
                            // header onward as the frame instead of cutting it at the declared
                            // length. The last buffered byte is therefore the one compared as the
                            // check byte.
                            rcvBuf = new byte[buffer.Count];       //存储整帧数据
                            depLen = buffer.Count;             //需要删除的数据长度
                            buffer.CopyTo(0, rcvBuf, 0, buffer.Count);

                            str = BytesToHexStr(rcvBuf);
                            LogHelper.LogFrame("readBuffer received by serial port:   " + str);
                        }
                        else
                        {
                            ret = false;//长度不正确
                            break;
                        }
                    // The buffer is emptied whatever the check result. After a failed check the
                    // loop condition fails at once and the method returns false.
                    buffer.RemoveRange(0, buffer.Count);  //：从存储串口数据的缓冲区中找出完整的一条记录，然后将其从缓冲区中清除。

                    //校验CRC
                    if (GetCheck(rcvBuf) != rcvBuf[depLen - 1])
                        {
                            ret = false;
                            continue;
                        }
                        else
                        {
                            ret = true;
                            // rcvData points to the copied array, not to buffer, so later appends
                            // to the buffer do not change it.
                            rcvData = rcvBuf;   //实际数据
                            break;
                        }
                }
                else                                       //非完整帧，丢弃
                {
                    // Dropping a byte also resets rcvData and the result, so a stray byte before a
                    // header leaves no stale output.
                    ret = false;
                    buffer.RemoveAt(0);
                    rcvData = null;
                }
            }

            return ret;
        }

        public bool AnalysisAckSetLightSN(byte[] receiveData, ref string strLightSN)
        {
            //设置light SN反馈有错误则返回false；
            bool ret = false;
            // Validates a 7-byte set reply in a fixed order. It checks for null, then the exact
            // bytes 5A A5, command 0x0D, 0x18 and length 1, then the check byte at index 6, then
            // the status at index 5. Status 0x00 means success and 0x01 means failure. Any other
            // status, and any header or check failure, returns false and leaves strLightSN as
            // passed in.
            if (receiveData == null)
            {
                strLightSN = "";
                ret = false;
                return ret;
            }
            // These exact bytes are stricter than the framer's nibble test, so a frame with
            // another accepted header, such as 6A B5, passes framing but is rejected here.
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x0d) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置Light SN接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            // GetCheck sums every element but the last, so index 6 is the check byte only when the
            // array is exactly 7 bytes long. com_DataReceived produces that length for frames
            // whose length byte is 1.
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置Light SN接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置Light SN反馈错误！！！");
                strLightSN = "Light SN设置失败！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strLightSN = "Light SN设置成功！";
                ret = true;
                return ret;
            }
            return ret;
        }

        public bool AnalysisAckGetLightSN(byte[] receiveData, ref string strLightSN)
        {
            // Expects an 18-byte reply with command 0x0E and length 0x0C. The 12 payload bytes sit
            // at indexes 5 to 16 and the check byte at 17. An array shorter than 18 bytes throws
            // IndexOutOfRangeException at the check test.
            bool ret = false;
            byte[] arrayLightSN = new byte[12];
            if (receiveData == null)
            {
                strLightSN = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x0e) || (receiveData[3] != 0x18) || (receiveData[4] != 0x0c))
            {
                Console.Write("读取Light SN接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[17] != GetCheck(receiveData))
            {
                Console.Write("读取Light SN接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arrayLightSN, 0, 12); //得到发送回来的数据（12个字节），

            // All 12 bytes are decoded with the platform default encoding. Zero bytes in the field
            // become '\0' characters in the string instead of ending it.
            strLightSN = System.Text.Encoding.Default.GetString(arrayLightSN);
            ret = true;
            return ret;
        }

        public bool AnalysisAckSetSN(byte[] receiveData, ref string strSN)
        {
            //设置SN反馈有错误则返回false；
            bool ret = false;
            // Uses the same 7-byte layout and status rules as the Light SN set reply, but with
            // command byte 0x07.
            if (receiveData == null)
            {
                strSN = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x07) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置SN接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置SN接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置SN反馈错误！！！");
                strSN = "SN设置失败！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strSN = "SN设置成功！";
                ret = true;
                return ret;
            }
            return ret;
        }

        public bool AnalysisAckGetSN(byte[] receiveData, ref string strSN)
        {
            // Expects 38 bytes with command 0x08 and length 0x20. The 32-byte SN sits at indexes 5
            // to 36 and the check byte at 37. The SN is decoded the same way as in
            // AnalysisAckGetLightSN.
            bool ret = false;
            byte[] arraySN = new byte[32];
            if (receiveData == null)
            {
                strSN = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x08) || (receiveData[3] != 0x18) || (receiveData[4] != 0x20))
            {
                Console.Write("读取SN接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[37] != GetCheck(receiveData))
            {
                Console.Write("读取SN接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arraySN, 0, 32); //得到发送回来的数据（32个字节），

            strSN = System.Text.Encoding.Default.GetString(arraySN);
            ret = true;
            return ret;
        }

        public bool AnalysisAckSetIP(byte[] receiveData, ref string strIP)
        {
            //设置IP反馈有错误则返回false；
            bool ret = false;
            // Uses the 7-byte set-reply layout with command 0x01. strIP receives status text only
            // for status 0x00 or 0x01.
            if (receiveData == null)
            {
                strIP = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x01) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置IP接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置IP接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置IP反馈错误！！！");
                strIP = "IP set failure！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strIP = "IP set succeed！";
                ret = true;
                return ret;
            }
            return ret;
        }

        public bool AnalysisAckGetIP(byte[] receiveData, ref string strIP)
        {
            bool ret = false;
            byte[] arrayIP = new byte[4];
            if (receiveData == null)
            {
                strIP = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x02) || (receiveData[3] != 0x18) || (receiveData[4] != 0x04))
            {
                Console.Write("读取IP接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[9] != GetCheck(receiveData))
            {
                Console.Write("读取IP接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arrayIP, 0, 4); //得到发送回来的数据（4个字节），

            strIP = ByteArray2IP(ref arrayIP);

            ret = true;
            return ret;
        }

        public bool AnalysisAckSetSnmpIP(byte[] receiveData, ref string strIP)
        {
            //设置SNMP IP反馈有错误则返回false；
            bool ret = false;
            // Uses the 7-byte set-reply layout with command 0x09.
            if (receiveData == null)
            {
                strIP = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x09) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置SNMP IP接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置IP接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置SNMP IP反馈错误！！！");
                strIP = "SNMP IP set failure！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strIP = "SNMP IP set succeed！";
                ret = true;
                return ret;
            }
            return ret;
        }

        public bool AnalysisAckGetSnmpIP(byte[] receiveData, ref string strIP)
        {
            // Uses the same 10-byte layout as AnalysisAckGetIP, but with command 0x0A.
            bool ret = false;
            byte[] arrayIP = new byte[4];
            if (receiveData == null)
            {
                strIP = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x0a) || (receiveData[3] != 0x18) || (receiveData[4] != 0x04))
            {
                Console.Write("读取SNMP IP接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[9] != GetCheck(receiveData))
            {
                Console.Write("读取SNMP IP接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arrayIP, 0, 4); //得到发送回来的数据（4个字节），

            strIP = ByteArray2IP(ref arrayIP);

            ret = true;
            return ret;
        }

        public bool AnalysisAckSetSubMask(byte[] receiveData, ref string strSubMask)
        {
            //设置子网掩码反馈有错误则返回false；
            bool ret = false;
            // Uses the 7-byte set-reply layout with command 0x03.
            if (receiveData == null)
            {
                strSubMask = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x03) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置子网掩码接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置子网掩码接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置子网掩码反馈错误！！！");
                strSubMask = "Subnet mask set failure！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strSubMask = "Subnet mask set succeed！";
                ret = true;
                return ret;
            }
            return ret;
        }

        public bool AnalysisAckSetDefaultGateway(byte[] receiveData, ref string strDefaultGateway)
        {
            //设置默认网关反馈有错误则返回false；
            bool ret = false;
            // Uses the 7-byte set-reply layout with command 0x0B.
            if (receiveData == null)
            {
                strDefaultGateway = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x0b) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置默认网关接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置strDefaultGateway接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置strDefaultGateway反馈错误！！！");
                strDefaultGateway = "Default Gateway set failure！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strDefaultGateway = "Default Gateway set succeed！";
                ret = true;
                return ret;
            }
            return ret;
        }
        public bool AnalysisAckGetDefaultGateway(byte[] receiveData, ref string strDefaultGateway)
        {
            // Uses the 10-byte address layout with command 0x0C. The gateway is rendered in dotted
            // decimal by ByteArray2IP.
            bool ret = false;
            byte[] arrayDefaultGateway = new byte[4];
            if (receiveData == null)
            {
                strDefaultGateway = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x0c) || (receiveData[3] != 0x18) || (receiveData[4] != 0x04))
            {
                Console.Write("读取默认网关接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[9] != GetCheck(receiveData))
            {
                Console.Write("读取默认网关接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arrayDefaultGateway, 0, 4); //得到发送回来的数据（4个字节），

            strDefaultGateway = ByteArray2IP(ref arrayDefaultGateway);

            ret = true;
            return ret;
        }

        public bool AnalysisAckGetSubMask(byte[] receiveData, ref string strSubMask)
        {
            bool ret = false;
            byte[] arraySubMask = new byte[4];
            if (receiveData == null)
            {
                strSubMask = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x04) || (receiveData[3] != 0x18) || (receiveData[4] != 0x04))
            {
                Console.Write("读取子网掩码接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[9] != GetCheck(receiveData))
            {
                Console.Write("读取子网掩码接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arraySubMask, 0, 4); //得到发送回来的数据（4个字节），

            strSubMask = ByteArray2IP(ref arraySubMask);

            ret = true;
            return ret;
        }

        public bool AnalysisAckSetMacAdd(byte[] receiveData, ref string strMacAdd)
        {
            //设置MAC地址反馈有错误则返回false；
            bool ret = false;
            // Uses the 7-byte set-reply layout with command 0x05.
            if (receiveData == null)
            {
                strMacAdd = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x05) || (receiveData[3] != 0x18) || (receiveData[4] != 0x01))
            {
                Console.Write("设置MAC地址接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[6] != GetCheck(receiveData))
            {
                Console.Write("设置MAC地址接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            if (receiveData[5] == 0x01)
            {
                Console.Write("设置MAC地址反馈错误！！！");
                strMacAdd = "MAC address set failure！";
                ret = false;
                return ret;
            }
            else if (receiveData[5] == 0x00)
            {
                strMacAdd = "MAC address set succeed！";
                ret = true;
                return ret;
            }
            return ret;
        }

        public bool AnalysisAckGetMacAdd(byte[] receiveData, ref string strMac1, ref string strMac2, ref string strMac3,
            ref string strMac4, ref string strMac5, ref string strMac6)
        {
            // Expects 12 bytes with command 0x06 and length 6. The six MAC bytes sit at indexes 5
            // to 10 and the check byte at 11. Each byte becomes unpadded lower-case hex, and
            // TranslateCommand2 pads it to two digits.
            bool ret = false;
            byte[] arrayMac = new byte[6];
            // On null every output is cleared. On a header or check failure the outputs keep their
            // incoming values.
            if (receiveData == null)
            {
                strMac1 = "";
                strMac2 = "";
                strMac3 = "";
                strMac4 = "";
                strMac5 = "";
                strMac6 = "";
                ret = false;
                return ret;
            }
            if ((receiveData[0] != 0x5a) || (receiveData[1] != 0xa5) || (receiveData[2] != 0x06) || (receiveData[3] != 0x18) || (receiveData[4] != 0x06))
            {
                Console.Write("读取MAC地址接收字节receiveData[0-4]有误！！！");
                ret = false;
                return ret;
            }
            //校验Check
            if (receiveData[11] != GetCheck(receiveData))
            {
                Console.Write("读取MAC地址接收字节校验位有误！！！");
                ret = false;
                return ret;
            }
            //得到发送回来的数据
            Array.Copy(receiveData, 5, arrayMac, 0, 6); //得到发送回来的数据（6个字节）

            strMac1 = System.Convert.ToString(arrayMac[0], 16);
            strMac2 = System.Convert.ToString(arrayMac[1], 16);
            strMac3 = System.Convert.ToString(arrayMac[2], 16);
            strMac4 = System.Convert.ToString(arrayMac[3], 16);
            strMac5 = System.Convert.ToString(arrayMac[4], 16);
            strMac6 = System.Convert.ToString(arrayMac[5], 16);
            ret = true;
            return ret;
        }
        #region arrayByte <-> string/IP

        public static string ByteArray2IP(ref byte[] receiveData)
        {
            return string.Format("{0}.{1}.{2}.{3}", receiveData[0], receiveData[1], receiveData[2], receiveData[3]);
        }
        #endregion
    }
}
