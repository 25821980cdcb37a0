namespace DalraRia
{
    /// <summary>
    /// 错误信息类型
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// 错误
        /// </summary>
        Error = 0,
        ERROR = 0,

        /// <summary>
        /// 警告
        /// </summary>
        Warn = 1,
        WARN = 1
    }
}
