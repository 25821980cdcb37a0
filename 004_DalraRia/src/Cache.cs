/*
 * Keeps a process-wide string-keyed map behind one lock and memoizes two kinds of lookup in it.
 * JCXX and HDXX build a dotted key from their arguments, call the supplied function only on a
 * miss, and store its result for later calls.
 */
using System;
using System.Collections.Generic;

namespace DalraRia
{
    public abstract class Cache
    {
        private static readonly Dictionary<string, object> hash;
        private static readonly object locker = new object();

        /// <summary>
        /// Throws KeyNotFoundException for an absent key, so callers check Has first.
        /// </summary>
        public static object Get(string key)
        {
            lock (locker)
            {
                return hash[key];
            }
        }

        public static void Set(string key, object data)
        {
            // Reads and writes take the same lock, so a read never meets a resize.
            lock (locker)
            {
                hash[key] = data;
            }
        }

        public static bool Has(string key)
        {
            lock (locker)
            {
                return hash.ContainsKey(key);
            }
        }


        static Cache()
        {
            hash = new Dictionary<string, object>();
        }

        public static class JCXX
        {
            /// <summary>
            /// Has, Get and Set each take the lock separately, so two callers that miss the same
            /// key at once both run GetFun, and the later Set is kept. A null result is stored too
            /// and is returned later without calling GetFun again.
            /// </summary>
            public static string Get(string nsrsbh, string ssqz, Func<string> GetFun)
            {
                string key = string.Format("JCXX.{0}.{1}", nsrsbh, ssqz);
                if (Has(key))
                {
                    return Cache.Get(key) as string;
                }
                string ret = GetFun();
                Set(key, ret);
                return ret;
            }
        }

        public static class HDXX
        {
            public static string Get(string nsrsbh, string sbzldm, string ssqz, Func<string> GetFun)
            {
                string key = string.Format("HDXX.{0}.{1}.{2}", nsrsbh, sbzldm, ssqz);
                if (Has(key))
                {
                    return Cache.Get(key) as string;
                }
                string ret = GetFun();
                Set(key, ret);
                return ret;
            }
        }
    }
}
