// Stand-in for Unity 5 (engine): UnityEngine.Debug, called members only; prints to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		private static readonly object s_lock = new object();

		[ThreadStatic]
		private static bool s_bInListener;

		private static void Write(string strPrefix, object message, LogType eType)
		{
			string strText = message == null ? "Null" : message.ToString();
			lock (s_lock)
			{
				Console.Out.WriteLine(strPrefix + strText);
				Console.Out.Flush();
			}
			if (s_bInListener)
				return;
			s_bInListener = true;
			try
			{
				string strStack = "";
				Exception e = message as Exception;
				if (e != null)
				{
					strText = e.GetType().Name + ": " + e.Message;
					strStack = e.StackTrace ?? "";
				}
				Application.RaiseLogMessage(strText, strStack, eType);
			}
			finally
			{
				s_bInListener = false;
			}
		}

		public static void Log(object message)
		{
			Write("", message, LogType.Log);
		}

		/// <summary>
		/// The context object is ignored in this stub. Unity uses it to highlight that object when
		/// the message is selected in the editor console.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Write("", message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message, LogType.Error);
		}

		// The project's own "show this error" log (CFileManger.StageFiles.cs); on this console it is an error line.
		public static void LogErrorShow(object message)
		{
			Write("Error: ", message, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception: ", exception, LogType.Exception);
		}
	}
}
