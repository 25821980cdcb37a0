using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// 通过API的dll实现的方法。
    /// </summary>
    public class APIClass
    {
        /// <summary>
        /// 获取文件的短路径
        /// </summary>
        /// <param name="lpszLongPath">长路径，可以为文件夹或者文件</param>
        /// <param name="shortFile">短路径</param>
        /// <param name="cchBuffer">转换所占的短路径空间</param>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(String lpszLongPath, String shortFile, int cchBuffer);

        //调用系统的动态链接库 winmm.dll 里面的mciSendString函数
        [DllImport("winmm.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int mciSendString(string lpstrCommand, string lpstrReturnString, int uReturnLength, int hwndCallback);
    }
}
