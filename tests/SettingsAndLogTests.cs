/*
 * Round-trips settings objects through CommandBase files. Also checks that LogHelper appends
 * exactly one line per call, creates missing folders and keeps every line when two threads write
 * one file. Each test uses a fresh random temp folder, except the tagged-line test, which shares
 * today's log with other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using WelriNex.Log;
using Xunit;

namespace WelriNex.Tests
{
    /// <summary>
    /// Saving and loading settings objects through CommandBase, and the log files of LogHelper.
    /// </summary>
    public class SettingsAndLogTests
    {
        private static string NewFolder()
        {
            // Only builds the path; callers create the folder when they need it.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [Fact]
        public void SettingsSavedToAFileComeBack()
        {
            string folder = NewFolder();
            Directory.CreateDirectory(folder);
            string portFile = Path.Combine(folder, "PortInfo.dat");
            // Reading a missing file returns null but leaves an empty file behind.
            Assert.Null(CommandBase.ReadFromFile(portFile));
            Assert.Equal(0, new FileInfo(portFile).Length);

            PortInfo pi = new PortInfo { com = "COM3", baud = "115200", parity = "None", byteSize = "8", stopBits = "One" };
            Assert.True(pi.SaveToFile(portFile));
            PortInfo back = (PortInfo)CommandBase.ReadFromFile(portFile);
            Assert.Equal(new[] { "COM3", "115200", "None", "8", "One" }, new[] { back.com, back.baud, back.parity, back.byteSize, back.stopBits });

            string systemFile = Path.Combine(folder, "SystemInfo.dat");
            // This leaves an empty file first, so SaveToFile has to overwrite an existing, empty
            // file.
            CommandBase.ReadFromFile(systemFile);
            Assert.True(new SystemInfo { isTcp = true, localIP = "127.0.0.1", localPort = "10006" }.SaveToFile(systemFile));
            SystemInfo system = (SystemInfo)CommandBase.ReadFromFile(systemFile);
            Assert.True(system.isTcp);
            Assert.Equal("127.0.0.1:10006", system.localIP + ":" + system.localPort);
        }

        [Fact]
        public void SaveToANewFileMakesItAndBadBytesFail()
        {
            string folder = NewFolder();
            Directory.CreateDirectory(folder);
            // Here the file does not exist yet; saving creates it, and reading returns the same
            // type.
            Assert.True(new LoginData().SaveToFile(Path.Combine(folder, "Login.dat")));
            Assert.IsType<LoginData>(CommandBase.ReadFromFile(Path.Combine(folder, "Login.dat")));
            // Bytes that are not a saved object throw InvalidCastException instead of returning
            // null.
            Assert.Throws<InvalidCastException>(() => CommandBase.GetObject(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void EachLogCallAddsOneTaggedLineToTodaysLog()
        {
            string log = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "log\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            // Other tests also log to today's file, so only lines added after this count are
            // checked.
            int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            LogHelper.LogInfo("one");
            LogHelper.LogWarn("two");
            LogHelper.LogError("three");
            LogHelper.LogFrame("four");
            string[] lines = File.ReadAllLines(log).Skip(before).ToArray();
            Assert.Equal(4, lines.Length);
            // Each line ends with its level tag, a full-width colon, a space and the text.
            Assert.EndsWith("Info： one", lines[0]);
            Assert.EndsWith("Warn： two", lines[1]);
            Assert.EndsWith("Error： three", lines[2]);
            Assert.EndsWith("Frame： four", lines[3]);
        }

        [Fact]
        public void WriteLogCreatesTheFolderAndAppends()
        {
            string folder = NewFolder();
            // The folder does not exist yet: WriteLog creates it, and the second call appends
            // instead of overwriting.
            LogHelper.WriteLog("first", folder, "test.log");
            LogHelper.WriteLog("second", folder, "test.log");
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(Path.Combine(folder, "test.log")));
        }

        [Fact]
        public void TwoThreadsLoggingTogetherLoseNoLine()
        {
            string folder = NewFolder();
            // Both threads write 200 lines each to one file at once; 400 lines afterwards means
            // none were lost to interleaving.
            ThreadStart write = delegate
            {
                for (int i = 0; i < 200; i++)
                {
                    LogHelper.WriteLog("line " + i, folder, "test.log");
                }
            };
            Thread other = new Thread(write);
            other.Start();
            write();
            other.Join();
            Assert.Equal(400, File.ReadAllLines(Path.Combine(folder, "test.log")).Length);
        }
    }
}
