/*
 * Process-wide static state that the rest of the program reads and writes directly, since the
 * class has no methods or constructors. It holds the logged-in user, a serial port and a table of
 * TCP sockets, relative paths of data files, display-wall layout numbers, calibration parameters
 * with their arrays, and pairs of flags and strings for device network settings. Every field is
 * static, so all forms and threads share one copy of each value.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WelriNex.Struct;
using System.IO.Ports;
using System.Net.Sockets;
namespace WelriNex.Const
{
    public class Global
    {
        public static St_UserInfo UserInfo;
        public static string sendState = "";
        public static string CurrentMode;//B_E9320_10UC C_9320_10UC D_9320_9SR  E_HEC5_PS3
        public static string LoginerAndTime = "";
        /// <summary>
        /// /模块id
        /// </summary>
        public enum CMD_LOW
        {
            /// <summary>
            /// The values pair up as set and get: each odd number from 1 to 13 writes a setting,
            /// and the even number after it reads the same setting back.
            /// </summary>
            SetIp = 1,
            GetIp = 2,
            SetMask = 3,
            GetMask = 4,
            SetMac = 5,
            GetMac = 6,
            SetSN = 7,
            GetSN = 8,
            SetSnmpIp = 9,
            GetSnmpIp = 10,
            SetDefaultGateway = 11,
            GetDefaultGateway = 12,
            SetLightSN = 13,
            GetLightSN = 14,
            
        }

        /// <summary>
        /// Built once when the class is first used, with the default SerialPort settings, because
        /// nothing here sets a port name or baud rate.
        /// </summary>
        public static SerialPort Sp = new System.IO.Ports.SerialPort();
        public static string _UserLevel = "";
        public static string _UserLevelBack = "";
        public static csUserInfo UserGroup = null;
        public static int wallTotalCount;
        /// <summary>
        /// 显示墙行数
        /// </summary>
        public static int rowCount = 2;
        /// <summary>
        /// 显示墙列数
        /// </summary>
        public static int colCount =2;
        /// <summary>
        /// 按顺序排列NO
        /// </summary>
        public static int starAdd;
        /// <summary>
        /// 按顺序排列NO
        /// </summary>
        public static int endAdd;
        /// <summary>
        /// 显示墙控件宽度
        /// </summary>
        public static int formWidth;
        /// <summary>
        /// 显示墙控件高度
        /// </summary>
        public static int formHeight;
        /// <summary>
        /// These paths start with a backslash and have no drive or base folder, so they only become
        /// full paths once a base directory string is put in front of them.
        /// </summary>
        public static string LoginDatName = "\\System\\Login.dat";
        public static string WallInfoName = "\\System\\WallInfo.dat";
        public static string PortInfo = "\\System\\PortInfo.dat";
        public static string SystemInfo = "\\System\\SystemInfo.dat";
        public static bool isTcp = false;
        /// <summary>
        /// The port is stored as a string, so it has to be parsed before it can be used as a
        /// number.
        /// </summary>
        public static string localIP = "127.0.0.1";
        public static string localPort = "10006";
        public static int searchDeviceCounts = 0;
        /// <summary>
        /// Holds one Socket per string key. Dictionary.Add throws when the key is already present,
        /// so replace an entry through the indexer instead.
        /// </summary>
        public static Dictionary<string, Socket> DicTcpClient = new Dictionary<string,Socket>();
        public static string UserStyle = "\\System\\Style.dat";
        public static string SN_Info = "\\System\\SnInfo.log";
        public static string ModelFlagName = "\\System\\ModelFlag.dat";
        public static string _9320uc_Name = "\\System\\9320uc.dat";
        public static bool isTest = false;
        public static bool isDemo = false;
        public static string Style = "Silver";
        public static int Sub_Count = 2;
        /// <summary>
        /// Both default to 8.
        /// </summary>
        public static int Hor = 8;
        public static int Ver = 8;
        public static int Main_start_Index = 0;
        public static int Main_end_Index = 0;
        public static int Main_start_X_Sub = 0;
        public static int Main_start_Y_Sub = 0;
        public static int Main_end_X_Sub = 0;
        public static int Main_end_Y_Sub = 0;
        public static int Main_start_X = 0;
        public static int Main_start_Y = 0;
        public static int Main_end_X = 0;
        public static int Main_end_Y = 0;
        public static int Sub_start_X = 0;
        public static int Sub_start_Y = 0;
        public static int Sub_end_X = 0;
        public static int Sub_end_Y = 0;
        public static bool isMain = true;
        public static bool isUserHsg = true;
        public static int modelFlag = 0;
        //从文件中读出的参数
        public static int degreeDUM = 0;    
        public static float eccentricityDUM =0;     
        public static int hOffsetDum = 0;
        public static int vOffsetDum = 0;    
        public static float deltaB_max_Dum =0;
        public static float A_DUM = 0;
        /// <summary>
        /// The float values here have to be cast explicitly when copied into the short array below,
        /// and that cast drops the fraction, so 3.7 becomes 3.
        /// </summary>
        public static float[,] arrayDUM=new float[45,80];//存文件
        /// <summary>
        /// Both arrays hold 45 by 80, or 3600 elements. At 9 rows per send, covering all 45 rows
        /// takes 5 sends.
        /// </summary>
        public static short[,] arraySend = new short[45, 80];//发送列每次9*80个
        /// <summary>
        /// A short reaches 32767, which is well above the 3600 elements of either array.
        /// </summary>
        public static short arrayElementSubscript = 0;
        public static float hScaleDisplay = 5;
        public static float vScaleDisplay= 0.06f;

        public static int progressBarValue = 0;
        public static int progressBarSearchDivValue = 0;

        public static int divCountByNetwork = 0;
        public static int DataGridViewRowIndex = 0;
        public static int DataGridViewColIndex = 0;
        public static int cmbCtlSelIndex = 0;
        public static bool isStopDevice = false;
        public static int cmb_ModelSelIndex = 0;//0代表新型号 1代表老型号
        public static int cmb_RunMode = 0;  //0代表校正 1代表测试
        /// <summary>
        /// Each set flag starts false and sits beside a string that starts empty. The MAC value is
        /// the exception: it is split across six strings, strMac1 to strMac6.
        /// </summary>
        public static bool setIP = false;
        public static string strGetIP = "";
        public static bool setSubMask = false;
        public static string strSubMask = "";
        public static bool setMac = false;
        public static string strMac1 = "";
        public static string strMac2 = "";
        public static string strMac3 = "";
        public static string strMac4 = "";
        public static string strMac5 = "";
        public static string strMac6 = "";
        public static bool setSN = false;
        public static string strSN = "";
        public static bool setSNMP = false;
        public static string strSNMP = "";
        public static bool setDG = false;
        public static string strDG = "";
        public static bool setLightSN = false;
        public static string strLightSN = "";
    }
}
