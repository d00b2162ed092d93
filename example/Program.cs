/*
 * Logs in against the user store, opens the named serial port at 115200 baud, 8 data bits, no
 * parity and one stop bit, then sets the device's IP and reads it back. Answers arrive on the
 * port's DataReceived thread and are decoded into static Global fields. The program therefore
 * clears those fields before each command and polls them through WaitFor. A failure before sending
 * returns 1; after that it returns 0, and a missed answer only shows as "no" or an empty IP.
 */
using System;
using System.Threading;
using WelriNex.Const;
using WelriNex.Protocal;

namespace WelriNex.Example
{
    /// <summary>
    /// Uses the library as its callers do: logs in, opens the port, sets the device's IP and reads
    /// it back. Usage: Example user password port ip
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: Example <user> <password> <port> <ip>");
                return 1;
            }

            // Load has to run before CheckIn; on success CheckIn fills the static Global.UserInfo
            // printed below.
            Global.UserGroup = new csUserInfo();
            Global.UserGroup.Load();
            if (!Global.UserGroup.CheckIn(args[0], args[1], out Global.UserInfo))
            {
                Console.WriteLine("Login failed.");
                return 1;
            }
            Console.WriteLine("Logged in as {0}, level {1}.", Global.UserInfo._UserName, Global.UserInfo._Level);

            BasicOptions options = new BasicOptions();
            string errString = "";
            PortInfo pi = new PortInfo { com = args[2], baud = "115200", parity = "None", byteSize = "8", stopBits = "One" };
            if (!options.OpenPort(pi, ref errString))
            {
                Console.WriteLine(errString);
                return 1;
            }

            byte[] ip;
            if (!BasicOptions.IP2Byte(args[3], out ip))
            {
                Console.WriteLine("Invalid IP.");
                // The port is already open at this point, so it is closed before the early return.
                options.ClosePort(ref errString);
                return 1;
            }
            // Cleared so that WaitFor cannot be satisfied by an answer left from an earlier
            // exchange.
            Global.setIP = false;
            Global.strGetIP = "";
            options.SendData((byte)Global.CMD_LOW.SetIp, ip);
            WaitFor(() => Global.setIP);
            options.SendData((byte)Global.CMD_LOW.GetIp, new byte[0]);
            WaitFor(() => Global.strGetIP != "");
            Console.WriteLine();
            Console.WriteLine("IP set: {0}", Global.setIP ? "yes" : "no");
            Console.WriteLine("Device IP: {0}", Global.strGetIP);

            options.ClosePort(ref errString);
            return 0;
        }

        /// <summary>
        /// Waits up to two seconds for the device's answer to land in Global.
        /// </summary>
        static void WaitFor(Func<bool> answered)
        {
            // Polls every 10 ms until the two-second deadline; a timeout returns silently and the
            // caller reports whatever Global holds.
            DateTime end = DateTime.Now.AddSeconds(2);
            while (!answered() && DateTime.Now < end)
            {
                Thread.Sleep(10);
            }
        }
    }
}
