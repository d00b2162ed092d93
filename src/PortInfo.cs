/*
 * Serializable record of five string fields, persisted through CommandBase's byte and file
 * methods.
 */
using System;

namespace WelriNex
{
    [Serializable()]
    public class PortInfo : CommandBase
    {
        public string com;
        public string baud;
        public string parity;
        public string byteSize;
        public string stopBits;
    }
}
