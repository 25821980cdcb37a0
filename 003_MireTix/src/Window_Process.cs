/*
 * A HandyControl blur window holding a background worker, an object-returning delegate, result and
 * error state, a finished flag, and error and completion events.
 */
using System;
using System.ComponentModel;
using HandyControl.Controls;

namespace MireTix
{
	public class Window_Process : BlurWindow
	{
		private BackgroundWorker worker;

		private object result;

		private string errorMessage;

		public Func<object> Task;

		private bool isFinished;

		public event Action<string> OnError;

		public event Action<object> OnCompleted;
	}
}
