/*
 * Keeps an in-memory table of user accounts keyed by name, loaded from and saved to
 * System\Users.xml under the startup folder. Load fills the table from the file, and other calls
 * see stored accounts only after it has run. If loading reports a problem, Load first writes a
 * default file with three accounts. Add encrypts the plain-text password it receives with
 * Calc.Encrypt, and CheckIn decrypts the stored value to compare. Add saves the whole table at
 * once, while Remove only edits memory until Save is called.
 */
using System.Collections.Generic;
using WelriNex.Function;
using WelriNex.Struct;
using WelriNex.XML;

namespace WelriNex
{
    public class csUserInfo
    {
        
        private Dictionary<string, St_UserInfo> _UserInfo;


        public csUserInfo()
        {
            _UserInfo = new Dictionary<string, St_UserInfo>();
        }

        ~csUserInfo()
        {
            _UserInfo = null;
        }

        public void Load()
        {
            string state = "";
            _UserInfo.Clear();

            System.Xml.XmlNode tXmlNode = WelriNex.XML.clsXmlControl.LoadXml(System.Windows.Forms.Application.StartupPath + "\\System\\Users.xml", out state);
            // Any non-empty state from LoadXml is treated as a missing or unreadable file, and
            // Users.xml is overwritten with the defaults.
            if (state != "")
            {// Xml 檔不存在，創建一個Default
                tXmlNode = WelriNex.XML.clsXmlControl.CreateXmlNode("UserInfo");
                System.Xml.XmlNode ChildNode = WelriNex.XML.clsXmlControl.CreateXmlNode("R", "Name", "admin", "_PassWord", Calc.Encrypt("<ADMIN_PASSWORD>"), "Level", "0");
                tXmlNode.AppendChild(ChildNode);
                ChildNode = WelriNex.XML.clsXmlControl.CreateXmlNode("R", "Name", "service", "_PassWord", Calc.Encrypt("<SERVICE_PASSWORD>"), "Level", "1");
                tXmlNode.AppendChild(ChildNode);
                ChildNode = WelriNex.XML.clsXmlControl.CreateXmlNode("R", "Name", "factory", "_PassWord", Calc.Encrypt("<FACTORY_PASSWORD>"), "Level", "2");
                tXmlNode.AppendChild(ChildNode);
                WelriNex.XML.clsXmlControl.SaveXml(tXmlNode, System.Windows.Forms.Application.StartupPath + "\\System\\Users.xml");
            }
            for (int i = 0; i < tXmlNode.ChildNodes.Count; i++)
            {
                St_UserInfo _User = new St_UserInfo();
                // Attributes are read by position rather than name, so each R element must list
                // Name, _PassWord and Level in that order. A non-integer Level throws from
                // int.Parse, and a repeated name throws from Dictionary.Add.
                _User._UserName = tXmlNode.ChildNodes[i].Attributes[0].Value;
                _User._PassWord = tXmlNode.ChildNodes[i].Attributes[1].Value;
                _User._Level = int.Parse(tXmlNode.ChildNodes[i].Attributes[2].Value);
                _UserInfo.Add(_User._UserName, _User);
            }
        }

        public  void Save()
        {
            clsXmlControl _XmlControl = new clsXmlControl();
            _XmlControl.appendchild("", "UserInfo");
            foreach (St_UserInfo _User_ in _UserInfo.Values)
            {
                _XmlControl.appendchild("", "R", "Name", _User_._UserName, "_PassWord", _User_._PassWord, "Level", _User_._Level.ToString());
            }
            _XmlControl.SaveXml(System.Windows.Forms.Application.StartupPath + "\\System\\Users.xml");
        }

        public void Add(St_UserInfo User)
        {
            if (User._UserName == "")
            {
                return;
            }
            // Encrypting here keeps the table consistent with the already-encrypted values read
            // from the file.
            User._PassWord = Calc.Encrypt(User._PassWord);
            if (_UserInfo.ContainsKey(User._UserName))
            {
                _UserInfo[User._UserName] = User;
            }
            else
            {
                _UserInfo.Add(User._UserName, User);
            }
            Save();
        }

        public bool FindUser(string _UserName)
        {
            return _UserInfo.ContainsKey(_UserName);
        }

        public void Remove(string Tkey)
        {
            if (_UserInfo.ContainsKey(Tkey) == false)
            {
                return;
            }
            _UserInfo.Remove(Tkey);
        }

        public bool CheckIn(string _UserName, string _PassWord, out St_UserInfo OutUserInfo)
        {
            // The supplied password is compared with Calc.Decrypt of the stored value, so the
            // check succeeds only if that decryption reproduces the plain text. An unknown name
            // fails without calling Decrypt.
            if (!_UserInfo.ContainsKey(_UserName) || _PassWord != Calc.Decrypt(_UserInfo[_UserName]._PassWord))
            {
                OutUserInfo = new St_UserInfo();
                return false;
            }
            OutUserInfo = _UserInfo[_UserName];
            return true;
        }

        public List<St_UserInfo> getUsers()
        {
            // Returns a new list, so adding or removing items does not change the table.
            List<St_UserInfo> lstUser = new List<St_UserInfo>();
            foreach (var item in _UserInfo.Keys)
            {
                St_UserInfo us = _UserInfo[item];
                lstUser.Add(us);
            }
            return lstUser;
        }

        public int GetUserLevel(string str_UserName)
        {
            // An unknown name yields level 1; the loop scans every entry instead of looking up the
            // key.
            int Level = 1;
            foreach (var item in _UserInfo.Keys)
            {
                St_UserInfo us = _UserInfo[item];
                if (us._UserName == str_UserName)
                {
                    Level = us._Level;
                }
            }
            return Level;
        }
    }
}
