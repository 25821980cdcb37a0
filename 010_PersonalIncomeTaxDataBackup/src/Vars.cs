/*
 * Process-wide strings shared across the app, each defaulting to empty; App.OnStartup fills them
 * from the command line, and any it does not set stay empty.
 */
namespace PersonalIncomeTaxDataBackup
{
    public static class Vars
    {
        public static string UserId = "";
        public static string Level = "";
        public static string Color = "";
        public static string TaxDirectorys = "";
        //USERTOKEN：用于API调试用
        public static string USERTOKEN = "";
        public static string UserName = "";
        //用户登录的手机号
        public static string Phone = "";
        public static string NickName = "";
    }
}
