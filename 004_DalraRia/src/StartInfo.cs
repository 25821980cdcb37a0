using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Jint;
using Microsoft.Win32;
using Tools;

namespace DalraRia
{
	public abstract class StartInfo
	{
		/// <summary>
		/// Maps a 32-character hex key to an archive file name; it holds a single entry for
		/// Chrome.zip.
		/// </summary>
		private static Dictionary<string, string> dic = new Dictionary<string, string>
		{
			{
				"5AAC3830B37CA8291D97BAF3A0C55639",
				"Chrome.zip"
			}
		};

		[DllImport("shfolder.dll", CharSet = CharSet.Auto)]
		private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);

		public static string GetAllUsersDesktopFolderPath()
		{
			return null;
		}

		/// <summary>
		/// Always returns IntPtr.Zero, so callers never find an already open window.
		/// </summary>
		public static IntPtr HasWindows(string WindowTitle)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Always returns true, whatever the startup arguments.
		/// </summary>
		public static bool Init(StartupEventArgs e)
		{
			return true;
		}

		public static void InitChrome()
		{
		}

		/// <summary>
		/// Reports true for every path, even null or a path that does not exist.
		/// </summary>
		public static bool HasWritePermissionOnDir(string path)
		{
			return true;
		}

		public static void SetIeVersion(string appname)
		{
		}

		public static void Set_FEATURE_SCRIPTURL_MITIGATION(string appname)
		{
		}

		public static void Exit()
		{
		}
	}
}
