/*
 * Appends timestamped lines to one log file per day, in a log folder under the application base
 * directory. The four Log* methods format a label and the message and pass the line to WriteLog.
 * WriteLog builds the dated file name, creates the folder and file when they are missing, and
 * appends under a static lock. OpenLog opens today's file with its associated program. The two
 * private helpers measure a file in kilobytes and move a file to the next free numbered .BAK name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace WelriNex.Log
{
    public class LogHelper
    {
        /// <summary>
        /// One lock object for the whole process; it makes writers in this process take turns, and
        /// only in this process.
        /// </summary>
        private static readonly object FileLock = new object();
        private static readonly string FilePath;

        static LogHelper()
        {
            // Set once in the static constructor; every Log* call writes here.
            FilePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"log\";
        }

        /// <summary>
        /// 打开日志文件
        /// </summary>
        public static void OpenLog()
        {
            // Only today's file is opened; if it does not exist, nothing happens.
            string filePath = FilePath + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            if (File.Exists(filePath))
            {
                Process.Start(filePath);
            }
        }


        /// <summary>
        /// 记录普通日志
        /// </summary>
        /// <param name="msg"></param>
        public static void LogInfo(string msg)
        {
            // Each line reads timestamp, label, then message, and goes to the dated file through
            // the two-argument WriteLog.
            WriteLog(string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss"), "Info：", msg), FilePath);
        }

        /// <summary>
        /// 记录帧日志
        /// </summary>
        /// <param name="msg"></param>
        public static void LogFrame(string msg)
        {
            WriteLog(string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss"), "Frame：", msg), FilePath);
        }

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="msg"></param>
        public static void LogError(string msg)
        {
            WriteLog(string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss"), "Error：", msg), FilePath);
        }

        /// <summary>
        ///记录警告日志
        /// </summary>
        /// <param name="msg"></param>
        public static void LogWarn(string msg)
        {
            WriteLog(string.Format("{0} {1} {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss"), "Warn：", msg), FilePath);
        }

        //获取文件大小（KB）
        private static long GetFileSize(string fileName)
        {
            long len = 0;
            if (File.Exists(fileName))
            {
                Monitor.Enter(FileLock);
                FileStream fs = new FileStream(fileName, FileMode.Open);
                // Integer division rounds down, so a file under 1024 bytes reports 0.
                len = fs.Length / 1024;
                fs.Close();
                fs.Dispose();
                Monitor.Exit(FileLock);
            }
            return len;
        }

        //备份文件 sFileName=文件名
        private static void CopyToBak(string sFileName)
        {
            int iMaxVer = 0;
            string sBakName = "";
            Monitor.Enter(FileLock);
            // Tries .1.BAK, .2.BAK and so on until a name is free. It then copies and deletes,
            // which leaves the original name free for a new file.
            do
            {
                iMaxVer++;
                sBakName = sFileName + "." + iMaxVer + ".BAK";
            }
            while (File.Exists(sBakName));
            File.Copy(sFileName, sBakName);
            File.Delete(sFileName);
            Monitor.Exit(FileLock);
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="logPath">文件路径</param>
        public static void WriteLog(string message, string logPath)
        {
            // One file per calendar day, named yyyy-MM-dd.log from the current time.
            WriteLog(message, logPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
        }

        public static void WriteLog(string message, string logPath, string logName)
        {
            string logFileName = Path.Combine(logPath, logName);

            //创建文件夹
            if (!Directory.Exists(logPath))
                Directory.CreateDirectory(logPath);

            // One writer at a time, so two threads neither truncate nor lock out each other's lines.
            lock (FileLock)
            {
                //创建文件
                if (!File.Exists(logFileName))
                    File.Create(logFileName).Close();

                //追加内容
                try
                {
                    // Write failures are swallowed here, so a failed line is dropped silently.
                    WriteToFile(logFileName, message);
                }
                catch { }
            }

        }

        public static void WriteToFile(string fileName, string msg)
        {
            // Each call opens the file, appends one line and closes it, so no handle stays open
            // between calls.
            using (StreamWriter wh = new StreamWriter(new FileStream(fileName, FileMode.Append)))
            {
                wh.WriteLine(msg);
            }
        }
    }
}
