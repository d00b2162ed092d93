/*
 * Serializable settings record extending CommandBase with three public fields: whether TCP is
 * enabled, and the local IP and port, both held as strings.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using WelriNex.Const;
using WelriNex.Log;
namespace WelriNex
{
    [Serializable]
    public class SystemInfo: CommandBase
    {
        /// <summary>
        /// 是否启用TCP
        /// </summary>
        public bool isTcp;

        /// <summary>
        /// IP
        /// </summary>
        public string localIP;

        /// <summary>
        /// 端口
        /// </summary>
        public string localPort;
    }
}
