/*
 * Gives serializable subclasses a round trip to bytes and to files through BinaryFormatter.
 * GetBytes serializes the whole runtime object, and GetObject rebuilds it, so a subclass comes
 * back as that subclass and the caller must cast it. SaveToFile and ReadFromFile wrap those two
 * around a file opened exclusively. Most failures become false or null; GetObject instead throws.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace WelriNex
{
    #region 公共命令序列化類

    /// <summary>
    /// 將數據序列化
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class CommandBase
    {
        /// <summary>
        /// 返回本對象引用。
        /// </summary>
        public CommandBase Copy()
        {
            // Returns the same instance, so changes made through the result also change the
            // original.
            return this;
        }

        /// <summary>
        /// 取得本对象实例字节阵列
        /// </summary>
        public byte[] GetBytes()
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                IFormatter formatter = new BinaryFormatter();

                // Serializes the runtime type of this, so subclass fields are included; any
                // non-serializable member in the graph lands in the catch and yields null.
                formatter.Serialize(stream, this);

                byte[] result = stream.ToArray();

                stream.Close();
                stream.Dispose();

                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 返回对象，可在包类内实现公共处理
        /// </summary>
        public static CommandBase GetObject(byte[] byPacket)
        {
            MemoryStream stream = new MemoryStream(byPacket);
            IFormatter formatter = new BinaryFormatter();

            CommandBase obj = null;
            try
            {
                obj = (CommandBase)formatter.Deserialize(stream);
            }
            catch
            {
                // Any deserialization failure, including data written by an older class layout, is
                // rethrown as InvalidCastException and the original exception is discarded.
                throw new InvalidCastException("Serialization object struct changes, please delete cache file before operation.");
            }
            stream.Close();
            stream.Dispose();

            return obj;
        }

        /// <summary>
        /// 将记录模型写入文件
        /// </summary>
        public bool SaveToFile(string FileName)
        {
            FileStream fs = null;
            try
            {
                // FileShare.None makes the open fail, and the method return false, while another
                // handle holds the file.
                fs = File.Open(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception)
            {
                return false;
            }
            byte[] data = this.GetBytes();
            try
            {
                fs.Position = 0;
                fs.Write(data, 0, data.Length);
                fs.Flush();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                fs.Close();
                fs.Dispose();
            }
            return true;
        }

        /// <summary>
        /// 从文件中获取对象
        /// </summary>
        public static CommandBase ReadFromFile(string FilePath)
        {
            FileStream fs = null;
            try
            {
                // With OpenOrCreate, a missing file is created empty, and deserializing zero bytes
                // then fails, so the method returns null.
                fs = File.Open(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                return null;
            }

            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, data.Length);
            fs.Flush();
            fs.Close();
            fs.Dispose();

            try
            {
                // GetObject's exception is swallowed here, so callers get null both for an
                // unreadable file and for a changed class layout.
                return GetObject(data);
            }
            catch { }
            return null;
        }
    }
    #endregion

}
