/*
 * Serializable user name and password record; its static loginSetting field is left out of
 * serialization.
 */
using System;

namespace WelriNex
{
    [Serializable()]
    public class LoginData:CommandBase
    {
        
        public static LoginData loginSetting;
        public string User_Name = string.Empty;
        public string PassWord = string.Empty;

    }
}
