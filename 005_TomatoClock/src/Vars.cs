namespace TomatoClock
{
    /// <summary>
    /// UserId and Level start as empty strings, not null.
    /// </summary>
    public static class Vars
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        public static MainWindow MainWindow;
        /// <summary>
        /// 用户ID
        /// </summary>
        public static string UserId = "";

        /// <summary>
        /// 用户类型
        /// </summary>
        public static string Level = "";
    }
}
