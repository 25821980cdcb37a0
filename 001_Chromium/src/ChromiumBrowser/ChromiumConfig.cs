/*
 * Sets up the CEF runtime through static state before a browser is created. Init points the
 * runtime at its binary folder and a cache subfolder, sets cookie and feature switches, and
 * registers two custom schemes, and RegisterScheme can add more. Browser holds the shared browser
 * instance that Close disposes.
 */
using System;
using System.Windows.Forms;
using App.Hooks.Context;

using Chromium;
using Chromium.Event;
using Chromium.WebBrowser;
using System.Diagnostics;


namespace ChromiumBrowser
{
	public class ChromiumConfig
	{
		public static ChromiumWebBrowser Browser;
		public static string StartPath="";
		public static bool IsYinShen=false;

		/// <summary>
		/// path (by default the Chrome folder beside the program) holds the CEF binaries and the
		/// Cache subfolder.
		/// </summary>
		public static void Init(string path=null,bool isYinShen=false)
		{
			path = path ?? System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Chrome");
			StartPath = path;
			IsYinShen = isYinShen;
			Browser = null;
			CfxRuntime.LibCefDirPath = path;
			CfxRuntime.CacheData = null;
			CfxRuntime.LocalBrowserCachePath = System.IO.Path.Combine(path, "Cache");
			CfxRuntime.PersistSessionCookies = true;
			CfxRuntime.DisableFeatures = "NetworkService";
			CfxRuntime.EnableFeatures = "NetworkServiceInProcess";

			CfxRuntime.RegisterScheme("mydocument", "qqq", new SchemeHand(null), true, true, true);
			CfxRuntime.RegisterScheme("openapp", "qqq", new SchemeHand(null), true, true, true);
		}

		public static void RegisterScheme(string scheme, SchemeHand hand,string domain=null)
		{
			if (domain == null)
			{
				// A null domain is passed to the runtime as an empty string.
				CfxRuntime.RegisterScheme(scheme, "",hand, true, true, true);
			}
			else
			{
				CfxRuntime.RegisterScheme(scheme, domain, hand, true, true, true);
			}
		}
		public static void Close()
		{
			// Any exception, from Dispose or from Browser still being null, is shown in a message
			// box and not rethrown.
			try
			{
				Browser.Dispose();
			}
			catch (Exception E) { MessageBox.Show(E.Message+E.StackTrace); }
		}
	}
}
