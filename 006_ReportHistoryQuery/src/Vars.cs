/*
 * Static fields shared across the application: main window, user values, passed taxpayer list.
 */
namespace ReportHistoryQuery
{
    public static class Vars
    {
        public static MainWindow MainWindow;
        public static string UserId = "";
        public static string Level = "";
        public static string Color = "";
        //传输来的纳税人列表
        public static string NsrxxList = "";
    }
}
