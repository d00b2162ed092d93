using System;
using System.IO;
using System.Xml;

namespace WelriNex.XML
{
    /// <summary>
    /// Xml 檔讀寫. Builds, loads and saves the element tree of System\Users.xml: one root element
    /// whose children carry their values as attributes, in the order they were given.
    /// </summary>
    public class clsXmlControl
    {
        /// <summary>
        /// Owner document of every node made by CreateXmlNode, so those nodes can be appended to
        /// one another.
        /// </summary>
        private static XmlDocument NodeDocument = new XmlDocument();

        /// <summary>
        /// The tree that appendchild builds and SaveXml(FileName) writes.
        /// </summary>
        private XmlDocument _XmlDocument = new XmlDocument();

        /// <summary>
        /// 讀取 Xml 檔, returning its root element. state is "" on success, else the error text,
        /// and the result is then null.
        /// </summary>
        public static XmlNode LoadXml(string FileName, out string state)
        {
            state = "";
            try
            {
                XmlDocument tXmlDocument = new XmlDocument();
                tXmlDocument.Load(FileName);
                return tXmlDocument.DocumentElement;
            }
            catch (Exception ex)
            {
                state = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 創建節點: an element with one attribute per name/value pair of NameValues.
        /// </summary>
        public static XmlNode CreateXmlNode(string Name, params string[] NameValues)
        {
            XmlElement tXmlElement = NodeDocument.CreateElement(Name);
            for (int i = 0; i + 1 < NameValues.Length; i += 2)
            {
                tXmlElement.SetAttribute(NameValues[i], NameValues[i + 1]);
            }
            return tXmlElement;
        }

        /// <summary>
        /// 儲存 Xml 檔 with Node as its root, creating the file's folder when it is missing.
        /// </summary>
        public static void SaveXml(XmlNode Node, string FileName)
        {
            XmlDocument tXmlDocument = new XmlDocument();
            tXmlDocument.AppendChild(tXmlDocument.CreateXmlDeclaration("1.0", "utf-8", null));
            tXmlDocument.AppendChild(tXmlDocument.ImportNode(Node, true));
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            tXmlDocument.Save(FileName);
        }

        /// <summary>
        /// 加入節點. The first call makes the root; later calls add under the node that ParentPath
        /// selects from the root, or under the root itself when ParentPath is "".
        /// </summary>
        public void appendchild(string ParentPath, string Name, params string[] NameValues)
        {
            XmlNode tXmlNode = _XmlDocument.ImportNode(CreateXmlNode(Name, NameValues), true);
            XmlNode Root = _XmlDocument.DocumentElement;
            if (Root == null)
            {
                _XmlDocument.AppendChild(tXmlNode);
            }
            else
            {
                (ParentPath == "" ? Root : Root.SelectSingleNode(ParentPath)).AppendChild(tXmlNode);
            }
        }

        /// <summary>
        /// 儲存 appendchild 建立的內容.
        /// </summary>
        public void SaveXml(string FileName)
        {
            SaveXml(_XmlDocument.DocumentElement, FileName);
        }
    }
}
