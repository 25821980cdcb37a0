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

		/// <summary>
		/// The desktop folder shared by all users (CSIDL_COMMON_DESKTOPDIRECTORY).
		/// </summary>
		public static string GetAllUsersDesktopFolderPath()
		{
			StringBuilder path = new StringBuilder(260);
			SHGetFolderPath(IntPtr.Zero, 0x0019, IntPtr.Zero, 0, path);
			return path.ToString();
		}

		/// <summary>
		/// The top-level window titled WindowTitle, or IntPtr.Zero.
		/// </summary>
		public static IntPtr HasWindows(string WindowTitle)
		{
			return SOLMEREN.Tools.Funs.HasWindows(WindowTitle);
		}

		/// <summary>
		/// Sets the web browser control of this program to the newest IE mode; the start goes on
		/// (true) whatever the startup arguments.
		/// </summary>
		public static bool Init(StartupEventArgs e)
		{
			string appname = System.IO.Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
			SetIeVersion(appname);
			Set_FEATURE_SCRIPTURL_MITIGATION(appname);
			return true;
		}

		/// <summary>
		/// Sets up the browser runtime, which lives in the Chrome folder beside the program.
		/// </summary>
		public static void InitChrome()
		{
			ChromiumBrowser.ChromiumConfig.Init(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Chrome"));
		}

		/// <summary>
		/// Whether a file can be written in the folder path.
		/// </summary>
		public static bool HasWritePermissionOnDir(string path)
		{
			try
			{
				string probe = System.IO.Path.Combine(path, Guid.NewGuid().ToString("N"));
				System.IO.File.WriteAllText(probe, "");
				System.IO.File.Delete(probe);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The web browser control in appname renders as IE11 (FEATURE_BROWSER_EMULATION 11001).
		/// </summary>
		public static void SetIeVersion(string appname)
		{
			SetFeature("FEATURE_BROWSER_EMULATION", appname, 11001);
		}

		public static void Set_FEATURE_SCRIPTURL_MITIGATION(string appname)
		{
			SetFeature("FEATURE_SCRIPTURL_MITIGATION", appname, 1);
		}

		private static void SetFeature(string feature, string appname, int value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\" + feature))
			{
				key.SetValue(appname, value, RegistryValueKind.DWord);
			}
		}

		public static void Exit()
		{
			Application.Current.Shutdown();
		}
	}
}
