// Stand-in for System.IO.Ports.SerialPort and the network module behind it. Not the framework's
// port and not a device: Mono's SerialPort cannot run the library (ReceivedBytesThreshold throws,
// DataReceived is never raised) and there is no device here, so src/WelriNex.csproj compiles this
// file in when not building on Windows. It has only the members the library calls.
// The device: a Set command (odd) keeps its data and answers 5A A5 cmd 18 01 00 check; the Get
// command after it (cmd + 1) answers 5A A5 cmd 18 len data check with the data its Set kept, or
// with zero bytes of the length the library expects before any Set. The check byte is the sum
// modulo 256 of the bytes before it. Each answer is raised as DataReceived on another thread.
using System.Collections.Generic;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort
    {
        public const int InfiniteTimeout = -1;

        /// <summary>
        /// Data length of each Get command's answer before its Set has kept any data.
        /// </summary>
        private static readonly Dictionary<byte, int> GetLength = new Dictionary<byte, int>
        {
            { 2, 4 }, { 4, 4 }, { 6, 6 }, { 8, 32 }, { 10, 4 }, { 12, 4 }, { 14, 12 }
        };

        private readonly object sync = new object();
        private readonly List<byte> received = new List<byte>();
        private readonly Dictionary<byte, byte[]> kept = new Dictionary<byte, byte[]>();

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public int ReceivedBytesThreshold { get; set; }
        public bool IsOpen { get; private set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public void Open()
        {
            IsOpen = true;
        }

        /// <summary>
        /// Closes the port; answers not read yet are dropped.
        /// </summary>
        public void Close()
        {
            IsOpen = false;
            lock (sync)
            {
                received.Clear();
            }
        }

        public int BytesToRead
        {
            get
            {
                lock (sync)
                {
                    return received.Count;
                }
            }
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                int n = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, n);
                received.RemoveRange(0, n);
                return n;
            }
        }

        /// <summary>
        /// Hands one command frame (5A A5 cmd F0 len data check) to the device, which answers it.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is closed.");
            }
            byte cmd = buffer[offset + 2];
            byte[] data;
            if (cmd % 2 == 1)
            {
                kept[cmd] = new byte[buffer[offset + 4]];
                Array.Copy(buffer, offset + 5, kept[cmd], 0, kept[cmd].Length);
                data = new byte[] { 0x00 };
            }
            else if (!kept.TryGetValue((byte)(cmd - 1), out data))
            {
                data = new byte[GetLength[cmd]];
            }
            byte[] answer = new byte[6 + data.Length];
            answer[0] = 0x5A;
            answer[1] = 0xA5;
            answer[2] = cmd;
            answer[3] = 0x18;
            answer[4] = (byte)data.Length;
            Array.Copy(data, 0, answer, 5, data.Length);
            for (int i = 0; i < answer.Length - 1; i++)
            {
                answer[answer.Length - 1] += answer[i];
            }
            lock (sync)
            {
                received.AddRange(answer);
            }
            // The framework's SerialDataReceivedEventArgs cannot be made outside it; the library's
            // handler does not read it.
            ThreadPool.QueueUserWorkItem(delegate { DataReceived?.Invoke(this, null); });
        }
    }
}
