/*
 * Logging helpers that write through System.Diagnostics.Trace under the categories Info, Warning
 * and Error, or with no category through Write. The static constructor sets AutoFlush and installs
 * one SolmerenTextListener named "LogDir", rooted at the application base directory. Any exception
 * during that setup is swallowed, so the type still initializes and messages go only to the
 * listeners already present.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SOLMEREN.Tools
{
    public abstract class Log
    {
        /// <summary>
        /// The field initializer runs before the static constructor body, which assigns LogDir
        /// again.
        /// </summary>
        public static string LogDir = GetLogDir();

        /// <summary>
        /// Trailing separators are trimmed, so "C:\app\" becomes "C:\app".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLogDir()
        {
            // SolmerenTextListener adds the Logs folder below this one.
            return System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        static Log()
        {
            try
            {
                Trace.AutoFlush = true;
                // Removing by name first means repeated setup never leaves two listeners with the
                // name "LogDir".
                Trace.Listeners.Remove("LogDir");
                Trace.Listeners.Add(new SolmerenTextListener(LogDir = null ?? GetLogDir()) { Name = "LogDir" });
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 记录常规信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string msg, params string[] args)
        {
            // With no args, msg is written verbatim, so braces in it are not treated as
            // placeholders. Info("a {0}", "b") writes "a b" under "Info".
            Trace.WriteLine(args.Length == 0 ? msg : string.Format(msg, args), "Info");
        }

        /// <summary>
        /// 记录警告信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Warning(string msg, params string[] args)
        {
            Trace.WriteLine(args.Length == 0 ? msg : string.Format(msg, args), "Warning");
        }

        /// <summary>
        /// 记录异常信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string msg, params string[] args)
        {
            Trace.WriteLine(args.Length == 0 ? msg : string.Format(msg, args), "Error");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(object o)
        {
            // Trace.WriteLine writes the object's ToString text with no category.
            Trace.WriteLine(o);
        }
    }
}
