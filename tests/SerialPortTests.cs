using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelriNex.Const;
using WelriNex.Protocal;
using Xunit;

namespace WelriNex.Tests
{
    /// <summary>
    /// Opening the shared port, sending command frames and decoding the device's answers into
    /// Global, through BasicOptions as a caller uses it. Here the port and the device are the
    /// stand-in in stubs/. No test sends while the port is closed: SendCmd would show a modal
    /// MessageBox.
    /// </summary>
    public class SerialPortTests : IDisposable
    {
        private readonly BasicOptions options = new BasicOptions();

        private static PortInfo Com3()
        {
            return new PortInfo { com = "COM3", baud = "115200", parity = "None", byteSize = "8", stopBits = "One" };
        }

        /// <summary>
        /// Waits up to two seconds for the device's answer to land in Global.
        /// </summary>
        private static void WaitFor(Func<bool> answered)
        {
            DateTime end = DateTime.Now.AddSeconds(2);
            while (!answered() && DateTime.Now < end)
            {
                Thread.Sleep(10);
            }
            Assert.True(answered());
        }

        private void Open()
        {
            string errString = "";
            Assert.True(options.OpenPort(Com3(), ref errString));
        }

        public void Dispose()
        {
            string str = "";
            options.ClosePort(ref str);
        }

        [Fact]
        public void OpenPortAndClosePort()
        {
            string errString = "";
            Assert.True(options.OpenPort(Com3(), ref errString));
            Assert.True(Global.Sp.IsOpen);
            Assert.True(options.ClosePort(ref errString));
            Assert.False(Global.Sp.IsOpen);

            PortInfo pi = Com3();
            pi.baud = "fast";
            Assert.False(options.OpenPort(pi, ref errString));
            Assert.NotEqual("", errString);
        }

        [Fact]
        public void SendDataWritesTheFrameAndLogsIt()
        {
            Open();
            Assert.True(options.SendData((byte)Global.CMD_LOW.SetIp, new byte[] { 192, 168, 1, 20 }));
            string log = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "log\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            Assert.Contains("5A A5 01 F0 04 C0 A8 01 14 71", File.ReadAllText(log));
            Assert.False(options.SendData((byte)Global.CMD_LOW.SetIp, null));
        }

        [Fact]
        public void AnswersOfSetAndGetLandInGlobal()
        {
            Open();
            Global.setIP = false;
            Global.strGetIP = "";
            Assert.True(options.SendData((byte)Global.CMD_LOW.SetIp, new byte[] { 192, 168, 1, 20 }));
            WaitFor(() => Global.setIP);
            Assert.True(options.SendData((byte)Global.CMD_LOW.GetIp, new byte[0]));
            WaitFor(() => Global.strGetIP == "192.168.1.20");

            Global.setMac = false;
            Global.strMac4 = "";
            Assert.True(options.SendData((byte)Global.CMD_LOW.SetMac, new byte[] { 0x00, 0x1B, 0xC0, 0x0A, 0xFF, 0x10 }));
            WaitFor(() => Global.setMac);
            Assert.True(options.SendData((byte)Global.CMD_LOW.GetMac, new byte[0]));
            WaitFor(() => Global.strMac4 == "0a");
            Assert.Equal("00 1b c0 0a ff 10", string.Join(" ", Global.strMac1, Global.strMac2, Global.strMac3, Global.strMac4, Global.strMac5, Global.strMac6));

            string sn = "WN-2026-000123".PadRight(32, '0');
            Global.setSN = false;
            Global.strSN = "";
            Assert.True(options.SendData((byte)Global.CMD_LOW.SetSN, Encoding.ASCII.GetBytes(sn)));
            WaitFor(() => Global.setSN);
            Assert.True(options.SendData((byte)Global.CMD_LOW.GetSN, new byte[0]));
            WaitFor(() => Global.strSN == sn);
        }

        /// <summary>
        /// A new port of the port's own type, which the tests cannot name: there are two.
        /// </summary>
        private static T New<T>(T port) where T : new()
        {
            return new T();
        }

        [Fact]
        public void TwoAnswersReadTogetherAreBothDecoded()
        {
            // A fresh port whose first handler holds the first DataReceived until both answers
            // are waiting, so the library reads them in one go.
            Global.Sp = New(Global.Sp);
            ManualResetEvent bothSent = new ManualResetEvent(false);
            System.IO.Ports.SerialDataReceivedEventHandler hold = delegate { bothSent.WaitOne(); };
            Global.Sp.DataReceived += hold;
            Open();
            Global.strGetIP = "";
            Global.strMac4 = "";
            Assert.True(options.SendData((byte)Global.CMD_LOW.GetIp, new byte[0]));
            Assert.True(options.SendData((byte)Global.CMD_LOW.GetMac, new byte[0]));
            bothSent.Set();
            WaitFor(() => Global.strGetIP == "0.0.0.0" && Global.strMac4 == "00");
            Global.Sp.DataReceived -= hold;
        }

        /// <summary>
        /// A frame as the device sends it, with its check byte.
        /// </summary>
        private static byte[] Answer(byte cmd, params byte[] data)
        {
            byte[] frame = new byte[] { 0x5A, 0xA5, cmd, 0x18, (byte)data.Length }.Concat(data).Concat(new byte[1]).ToArray();
            frame[frame.Length - 1] = SerialPortBase.GetCheck(frame);
            return frame;
        }

        [Fact]
        public void BadAnswersLeaveGlobalAsItWas()
        {
            Global.strGetIP = "10.0.0.1";
            byte[] wrongCheck = Answer(0x02, 192, 168, 1, 20);
            wrongCheck[9]++;
            options.TranslateCommand2(wrongCheck);
            byte[] wrongHeader = Answer(0x02, 192, 168, 1, 20);
            wrongHeader[0] = 0x55;
            wrongHeader[9] = SerialPortBase.GetCheck(wrongHeader);
            options.TranslateCommand2(wrongHeader);
            Assert.Equal("10.0.0.1", Global.strGetIP);

            options.TranslateCommand2(Answer(0x02, 192, 168, 1, 20));
            Assert.Equal("192.168.1.20", Global.strGetIP);

            Global.setDG = true;
            options.TranslateCommand2(Answer(0x0B, 0x01));
            Assert.False(Global.setDG);
        }
    }
}
