/*
 * Static helpers whose UI, Task and JSON methods pass their arguments unchanged to the matching
 * DalraRia.utils call and return its result where there is one. GetCefArg, GetInstallPath and the
 * two ComputerInfo methods return null, and openKfQQ has an empty body. Both classes are abstract
 * and hold only static members, so they are used through the type name and never instantiated.
 */
using HandyControl.Controls;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using TaxBrowser.Domains;
using Chromium.Remote.Event;

namespace TaxBrowser.Domains
{
    public abstract class Utils
    {
        /// <summary>
        /// Returns null for any event args and index, and reads neither e nor i.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCefArg(CfrV8HandlerExecuteEventArgs e , int i )
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void openKfQQ(PageKind t)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetInstallPath(params string[] ids)
        {
            return null;
        }
        /// <summary>
        /// This overload and the ones below add nothing of their own, so timing, threading and
        /// error handling are whatever the forwarded DalraRia.utils call does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UITask<T>(Func<T> task, Action<T> uiAction)
        {
            DalraRia.utils.UITask(task, uiAction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UITask(Action task , Action uiAction)
        {
            DalraRia.utils.UITask(task, uiAction);
        }

        /// <summary>
        /// delayTime defaults to 300 and is passed on as given, with no unit conversion or range
        /// check here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIDelay(Action uiAction , int delayTime = 300)
        {
            DalraRia.utils.UIDelay(uiAction, delayTime);
        }

        /// <summary>
        /// The DispatcherOperation comes straight from the forwarded call, so callers can wait on
        /// it or check its status; the UIInvoke overloads return nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherOperation UIBeginInvoke(Action action)
        {
            return DalraRia.utils.UIBeginInvoke(action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIInvoke(Action action)
        {
            DalraRia.utils.UIInvoke(action);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherOperation UIBeginInvoke<T>(Action<T> action, T t)
        {
            return DalraRia.utils.UIBeginInvoke(action, t);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIInvoke<T>(Action<T> action, T t)
        {
            DalraRia.utils.UIInvoke(action, t);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DispatcherOperation UIBeginInvoke<T, T1>(Action<T, T1> action, T t, T1 t1)
        {
            return DalraRia.utils.UIBeginInvoke(action, t, t1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UIInvoke<T, T1>(Action<T, T1> action, T t, T1 t1)
        {
            DalraRia.utils.UIInvoke(action, t, t1);
        }       

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Task<T>(Action<T> action , T data)
        {
            DalraRia.utils.Task(action, data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Task(Action action)
        {
            DalraRia.utils.Task(action);
        }

        /// <summary>
        /// Casting data to object keeps the call statically bound; a dynamic argument would push
        /// the choice of overload to run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetJsonValue<T>(dynamic data , params string[] paths)
        {
            return DalraRia.utils.GetJsonValue<T>((object)data, paths);
        }

        /// <summary>
        /// Eight values, Page0 to Page7, numbered 0 to 7 by default; openKfQQ accepts one but never
        /// reads it.
        /// </summary>
        public enum PageKind
        {
            Page0,
            Page1,
            Page2,
            Page3,
            Page4,
            Page5,
            Page6,
            Page7,
        }
    }
    /// <summary>
    /// Both methods return null on every call and read no system state.
    /// </summary>
    public abstract class ComputerInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SystemInfo()
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetInfo()
        {
            return null;
        }
    }
}
