/*
 * Keeps application-wide state in static fields that any code can read and write: the taxpayer
 * list, history records, download list, busy and loaded flags, timeout and retry values, and a
 * private string-keyed cache. The static constructor fills in defaults once, before the type is
 * first used. The lookup and factory methods return null, zero or default(T), and Notify, Unload
 * and Store take no action, so callers get empty results from them.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Newtonsoft.Json;
using TaxBrowser;
using TaxBrowser.Domains;
using TaxBrowser.VModels;
using System.Windows;
using SevenZip;

namespace AppState
{
    internal class AppStateStore
    {
        #region 账号列表和相关方法
        /// <summary>
        /// No initializer or constructor step assigns this list, so it stays null until some caller
        /// sets it.
        /// </summary>
        public static List<TaxpayerInfo> TaxpayerList;

        public static bool IsBusy;

        public static bool IsLoaded;

        public static object SelectedItem;

        public static object PendingRequest;

        public static object LastResult;

        public static object ErrorInfo;

        /// <summary>
        /// Whether two history records count as duplicates depends on HistoryInfoDataModel's Equals
        /// and GetHashCode, which is reference identity unless that type overrides them.
        /// </summary>
        public static HashSet<HistoryInfoDataModel> HistoryRecords;

        public static object SessionToken;

        public static object ConfigObject;

        public static int TimeoutMs;

        public static object Settings;

        public static object Context;

        public static int RetryCount;

        public static object Owner;

        public static bool HasUpdates;

        public static ObservableCollection<DownInfo> Downloads;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JavaScriptObject CreateScriptObject(object name, object value)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JavaScriptObject WrapScriptObject(object value)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TaxpayerInfo FindTaxpayer(object key)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCount()
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName(object item)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Notify(object sender, object args)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppStateStore()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Resolve<T>(object key)
        {
            return default(T);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Unload(object item)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Store<T>(object key, T value)
        {
        }
        #endregion

        #region 缓存，运行状态

        private static Dictionary<string, object> cache;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AppStateStore()
        {
            InitializeState();
            LoadSettings();
            IsLoaded = false;
            // LoadConfig returns null for any id, so ConfigObject is null after initialization.
            ConfigObject = LoadConfig(31254);
            TimeoutMs = 1200;
            RetryCount = 8;
            Downloads = new ObservableCollection<DownInfo>();
            cache = new Dictionary<string, object>();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadConfig(int id)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeState()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadSettings()
        {
        }
        #endregion
    }
}
