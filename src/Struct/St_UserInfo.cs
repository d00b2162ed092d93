/*
 * Defines a value type holding a user's name, password and level.
 */
namespace WelriNex.Struct
{
    //用户信息
    public struct St_UserInfo
    {
        public string _UserName;
        public string _PassWord;
        public int _Level;
    }
}
