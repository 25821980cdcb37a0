/*
 * Sends Trace output to one text file per day in a Logs folder, which is created when the listener
 * is built. Every Write and WriteLine overload formats its input through Format, which adds the
 * current time, a bracketed category if one is given, and the message or an exception's message
 * and stack trace. The file name is worked out again on each write, so each entry goes to the file
 * for the day it is written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace SOLMEREN.Tools
{
    #region Trace Listener

    internal class SolmerenTextListener : TraceListener
    {
        #region privates

        private string m_logDir;
        // Today's file, so a long-running process starts a new file each day.
        private string m_fileName => m_logDir == null ? null : m_logDir + $"log-{DateTime.Now.ToString("yyyyMMdd")}.txt";
        #endregion

        #region publics

        public SolmerenTextListener(string dir = null)
        {
            // Any failure here is swallowed, leaving m_logDir null so later writes fail.
            try
            {
                // With dir "C:\App" the folder becomes "C:\App\Logs\", and the daily file name is
                // appended straight after that trailing backslash.
                var logDir = (dir ?? AppDomain.CurrentDomain.BaseDirectory) + @"\Logs\";
                if (!Directory.Exists(logDir))
                    Directory.CreateDirectory(logDir);

                m_logDir = logDir;
            }
            catch { }
        }
        /// <summary>
        /// This overload calls File.AppendAllText itself instead of WriteAll, so file errors reach
        /// the caller; its entries end in CRLF like WriteLine's.
        /// </summary>
        public override void Write(string message)
        {
            message = Format(message, "");
            File.AppendAllText(m_fileName, message);
        }
        /// <summary>
        /// Each call opens, appends to and closes the file; any I/O failure is discarded and that
        /// entry is lost.
        /// </summary>
        private void WriteAll(string file, string msg)
        {
            try
            {
               File.AppendAllText(file, msg);
            }
            catch { }
        }

        public override void Write(object obj)
        {
            string msg = this.Format(obj, "");
            WriteAll(this.m_fileName, msg);
        }

        public override void WriteLine(object obj)
        {
            string msg = this.Format(obj, "");
            WriteAll(this.m_fileName, msg);
        }

        public override void WriteLine(string message)
        {
            message = this.Format(message, "");
            WriteAll(this.m_fileName, message);
        }

        public override void WriteLine(object obj, string category)
        {
            string msg = this.Format(obj, category);
            WriteAll(this.m_fileName, msg);
        }

        public override void WriteLine(string message, string category)
        {
            message = this.Format(message, category);
            WriteAll(this.m_fileName, message);
        }

        /// <summary>
        /// For category "Net" and message "hi" the entry is the timestamp, a space, "[Net] hi" and
        /// CRLF; a null or empty category adds nothing.
        /// </summary>
        private string Format(object obj, string category)
        {
            StringBuilder sbd = new StringBuilder();
            sbd.AppendFormat("{0} ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            if (!string.IsNullOrEmpty(category))
                sbd.AppendFormat("[{0}] ", category);

            // An exception gives two lines: its message, then its stack trace.
            if (obj is Exception)
            {
                Exception ex = (Exception)obj;
                sbd.Append(ex.Message + "\r\n");
                sbd.Append(ex.StackTrace + "\r\n");
            }
            else
            {
                sbd.Append(obj.ToString() + "\r\n");
            }

            return sbd.ToString();
        }
        #endregion
    }
    #endregion
}
