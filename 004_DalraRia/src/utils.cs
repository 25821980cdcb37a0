/*
 * Static helpers for a WPF app: they run work on the thread pool, pass results back to the UI
 * dispatcher, write per-day business log files, read nested JSON values, round through decimal and
 * turn millisecond timestamps into local times. UITask and UIDelay queue their work through
 * Task<T>, and from that pool thread they call UIInvoke, so the UI callback runs only after the
 * background step has finished. Most helpers catch exceptions and log them through Loggers.BW
 * instead of passing them on, but BwLog and the final cast in GetJsonValue can throw to the
 * caller. The only shared state is the static code-to-name dictionary read by SbzlCode2Name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace DalraRia
{
    using NPOI.HSSF.Util;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using Tools;
    using ICSharpCode.SharpZipLib.Zip;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 工具类
    /// </summary>
    public abstract class utils
    {
        /// <summary>
        /// Lookup read by SbzlCode2Name; a code with no entry here maps to itself.
        /// </summary>
        private static Dictionary<string, string> sbzlCodeNames = new Dictionary<string, string>();

        /// <summary>
        /// 税局编码转名称
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>名称</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SbzlCode2Name(string code)
        {
            // When the code has no entry, the code itself is returned, so callers always get a
            // string to show; a null code makes TryGetValue throw ArgumentNullException.
            return sbzlCodeNames.TryGetValue(code, out string val) ? val : code;
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task"></param>
        /// <param name="uiAction"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UITask<T>(Func<T> task, Action<T> uiAction)
        {

            // task runs on a pool thread, and its result goes to uiAction through UIInvoke, which
            // blocks that pool thread until the UI thread has run the action. Exceptions from task
            // are logged here; exceptions from uiAction are caught and logged inside UIInvoke.
            Task<object>(obj =>
            {
                try
                {
                    T t = task();
                    UIInvoke(uiAction, t);
                }
                catch (Exception ec)
                {
                    Loggers.BW.Error("获取前端传输数据报错", ec);
                }

            }, null);
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <param name="task"></param>
        /// <param name="uiAction"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UITask(Action task, Action uiAction)
        {
            // This overload has no local try/catch. If task throws, uiAction is skipped and the
            // Task<T> wrapper logs the exception.
            Task<object>(obj =>
            {
                task();

                UIInvoke(uiAction);

            }, null);
        }

        /// <summary>
        /// 延迟UI线程更新
        /// </summary>
        /// <param name="uiAction"></param>
        /// <param name="delayTime"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIDelay(Action uiAction, int delayTime = 300)
        {
            // Sleep holds a pool thread for delayTime milliseconds before switching to the UI
            // thread, so UIDelay(a) with the default runs a about 300 ms later.
            Task<object>((obj) =>
            {
                try
                {
                    System.Threading.Thread.Sleep(delayTime);
                    UIInvoke(uiAction);
                }
                catch (Exception ex)
                {
                    Loggers.BW.Error("UI线程延迟报错", ex);
                }
            }, null);
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherOperation UIBeginInvoke(Action action)
        {
            try
            {
                // The action is marshalled only when an Application exists and the caller is not
                // already on its dispatcher's thread. Otherwise it runs inline on the current
                // thread.
                if (Application.Current != null && Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    return Application.Current.Dispatcher.BeginInvoke(action);
                }
                else
                {
                    // The inline path is synchronous and leads to the null return below, so
                    // callers must accept a null operation.
                    action();
                }
            }
            catch (Exception ex)
            {
                Loggers.BW.Error("UI线程报错", ex);
            }

            // Also reached after an exception from the inline action has been logged.
            return null;
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIInvoke(Action action)
        {
            try
            {
                if (Application.Current != null && Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // Invoke waits for the UI thread to finish. An exception thrown by the action
                    // comes back to this thread and is logged by the catch below.
                    Application.Current.Dispatcher.Invoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (Exception ex)
            {
                Loggers.BW.Error("UI线程报错", ex);
            }
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="t"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherOperation UIBeginInvoke<T>(Action<T> action, T t)
        {
            try
            {
                if (Application.Current != null && Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // The argument goes through BeginInvoke's params object[] overload, so a
                    // value-type T is boxed; callers get null when the action ran inline.
                    return Application.Current.Dispatcher.BeginInvoke(action, t);
                }
                else
                {
                    action(t);
                }
            }
            catch (Exception ex)
            {
                Loggers.BW.Error("UI线程报错", ex);
            }

            return null;
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="t"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIInvoke<T>(Action<T> action, T t)
        {
            try
            {
                if (Application.Current != null && Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // Synchronous like the non-generic UIInvoke: the caller waits until action(t)
                    // has finished on the UI thread.
                    Application.Current.Dispatcher.Invoke(action, t);
                }
                else
                {
                    action(t);
                }
            }
            catch (Exception ex)
            {
                Loggers.BW.Error("UI线程报错", ex);
            }
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="t"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherOperation UIBeginInvoke<T, T1>(Action<T, T1> action, T t, T1 t1)
        {
            try
            {
                if (Application.Current != null && Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    // Both arguments are passed in order as params to the dispatcher, which calls
                    // action(t, t1) later on the UI thread.
                    return Application.Current.Dispatcher.BeginInvoke(action, t, t1);
                }
                else
                {
                    action(t, t1);
                }

            }
            catch (Exception ex)
            {
                Loggers.BW.Error("UI线程报错", ex);
            }

            return null;
        }

        /// <summary>
        /// UI线程
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="t"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIInvoke<T, T1>(Action<T, T1> action, T t, T1 t1)
        {
            try
            {
                if (Application.Current != null && Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.Invoke(action, t, t1);
                }
                else
                {
                    action(t, t1);
                }
            }
            catch (Exception ex)
            {
                Loggers.BW.Error("UI线程报错", ex);
            }
        }

        /// <summary>
        /// 线程池执行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Task<T>(Action<T> action, T data)
        {
            // The work-item state parameter is ignored; the lambda captures data instead.
            System.Threading.ThreadPool.QueueUserWorkItem(dt =>
            {
                try
                {
                    // ThreadAbortException is swallowed without logging, and any other exception
                    // is logged, so nothing escapes onto the pool thread.
                    action(data);
                }
                catch (ThreadAbortException ec)
                {

                }
                catch (Exception ex)
                {
                    Loggers.BW.Error("线程池执行报异常", ex);
                }
            });
        }

        /// <summary>
        /// 异步执行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Task(Action action)
        {
            // Same queuing and exception handling as Task<T>, with no payload.
            System.Threading.ThreadPool.QueueUserWorkItem(dt =>
            {
                try
                {
                    action();
                }
                catch (ThreadAbortException ec)
                {

                }
                catch (Exception ex)
                {
                    Loggers.BW.Error("异步执行报异常", ex);
                }
            });
        }

        /// <summary>
        /// 业务日志
        /// </summary>
        /// <param name="name"></param>
        /// <param name="log"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BwLog(string name, string log)
        {
            // If log names an existing file, that file's contents are appended in place of the
            // string itself.
            if (File.Exists(log)) { log = File.ReadAllText(log); }

            // Logs go under the current working directory, in a folder named for today in yyyyMMdd
            // form, with one file per name. Because it is relative, a change of working directory
            // moves where logs are written.
            string path = $@"{Directory.GetCurrentDirectory()}\bwLogs\{DateTime.Now.ToString("yyyyMMdd")}\{name}.log";

            // Runs before the append, because File.AppendAllText throws DirectoryNotFoundException
            // when the day folder does not exist.
            FileUtil.EnsureDir(path);

            File.AppendAllText(path, log);
        }

        /// <summary>
        /// 泛类型转泛类型
        /// </summary>
        /// <param name="data"></param>
        /// <param name="paths"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetJsonValue<T>(object data, params string[] paths)
        {
            // Null data or an empty path list yields default(T), for example 0 for int or null for
            // string.
            if (data == null || paths == null || paths.Length == 0) { return default(T); }

            // A JToken is used as is, a string is parsed as JSON text, and any other object is
            // serialized and parsed back into a JToken.
            JToken obj = data as JToken;

            string str = data as string;

            if (obj == null)
            {
                if (str != null)
                {
                    try
                    {
                        obj = JsonConvert.DeserializeObject<JToken>(str);
                    }
                    catch (Exception ex)
                    {
                        // Malformed JSON text is logged with only its stack trace, and default(T)
                        // is returned.
                        Loggers.BW.Error("转 header 为  Json_T失败：" + ex.StackTrace);
                        return default(T);
                    }

                }
                else
                {
                    try
                    {
                        obj = JsonConvert.DeserializeObject<JToken>(JsonConvert.SerializeObject(data));
                    }
                    catch (Exception ex)
                    {
                        Loggers.BW.Error("转 header 为  Json_T失败：" + ex.StackTrace);
                        return default(T);
                    }
                }
            }

            JToken json = obj;

            foreach (var path in paths)
            {
                // Each segment goes down one level, and the null-conditional stops at a missing
                // key. For example, paths "a","b" on {"a":{"b":5}} give the token 5, and paths
                // "a","x" give null.
                json = json?[path];
            }

            if (json == null) { return default(T); }

            // Only int, decimal, double, bool and DateTime get a typed read; every other T is read
            // as a string. T should therefore be one of these, string or object, since the dynamic
            // cast below throws for types a string cannot be cast to.
            Type type = typeof(T);

            dynamic result;

            if (type == typeof(int))
            {
                result = json.Value<int>();
            }
            else if (type == typeof(decimal))
            {
                result = json.Value<decimal>();
            }
            else if (type == typeof(double))
            {
                result = json.Value<double>();
            }
            else if (type == typeof(bool))
            {
                result = json.Value<bool>();
            }
            else if (type == typeof(DateTime))
            {
                result = json.Value<DateTime>();
            }
            else
            {
                result = json.Value<string>();
            }

            // The dynamic cast takes place at runtime and is not inside a try, so a failed
            // conversion reaches the caller.
            return (T)result;
        }

        /// <summary>
        /// 四舍五入
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Round(double v, int x, MidpointRounding mid = MidpointRounding.AwayFromZero)
        {
            // Rounding goes through decimal so that it works on decimal digits. For example,
            // Round(2.675, 2) gives 2.68, while Math.Round on the double gives 2.67 because its
            // binary value lies just below 2.675. NaN, infinity and values beyond decimal's range
            // throw OverflowException here.
            decimal y = (decimal)v;

            y = Math.Round(y, x, mid);

            return (double)y;
        }

        /// <summary>
        /// 时间戳转时间
        /// </summary>
        /// <param name="TimeStamps"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(long TimeStamps)
        {
            DateTime dt = DateTime.MinValue;

            try
            {
                // Zero or negative timestamps return DateTime.MinValue.
                if (TimeStamps < 1) { return dt; }

                // The epoch is moved into local time first, so the result is local. For example,
                // 86,400,000 ms gives one day after the local epoch.
                DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

                // The input is in milliseconds, scaled to ticks; any exception from a huge value
                // is swallowed, and MinValue is returned.
                dt = dtStart.Add(new TimeSpan(TimeStamps * TimeSpan.TicksPerMillisecond));
            }
            catch
            {

            }

            return dt;
        }
    }
}
