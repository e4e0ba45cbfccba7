/*
 * Sends log messages either to the Unity console, filtered by a configured set of message
 * categories, or to an external logging signal. Console calls go through Log, which writes to
 * standard output when IsUnitTest is set and otherwise hands off to UnityLog, where the category
 * is checked and added as a prefix. External entries wait in a queue until SplunkConnect supplies
 * a signal, which drains the queue in order; after that, entries are dispatched directly. The
 * category configuration is loaded once in the static constructor from a Resources asset, or a
 * default is used.
 */
namespace com.elroria.ggLog
{
	using System.Collections.Generic;
	using com.elroria.actionRTS.configurations;
	using com.elroria.externalLogging.signals;
	using UnityEngine;
	using Object = UnityEngine.Object;

	public static class GGLog
	{
		private const string NewLine = "\n";

		/// <summary>
		/// Holds entries logged before any signal is connected; SplunkLog stops adding at 255
		/// entries.
		/// </summary>
		private static readonly Queue<com.elroria.externalLogging.vos.ExtLogVO> splunkQueue;
		private static SendExtLogMessageSignal sendExtLogMessageSignal;

		/// <summary>
		/// When set, Log writes to standard output instead of Unity, and SplunkLog discards every
		/// entry.
		/// </summary>
		public static bool IsUnitTest;

		private static LogConfiguration config;

		static GGLog()
		{
			splunkQueue = new Queue<com.elroria.externalLogging.vos.ExtLogVO>();
			IsUnitTest = false;
			config = GetCustomConfig();
		}

		public static void SplunkConnect(SendExtLogMessageSignal signal)
		{
			sendExtLogMessageSignal = signal;

			// The signal is assigned before draining, so each dequeued entry reaches Dispatch
			// instead of being queued again, and entries keep their logging order.
			while (splunkQueue.Count != 0)
			{
				SplunkLog(splunkQueue.Dequeue());
			}
		}

		public static void LogToSplunk(LogType unityType, com.elroria.externalLogging.vos.ExtLogVO logVO, object messageContainer = null, LogMessageType messageType = LogMessageType.Splunk)
		{
			SplunkLog(logVO);
		}

		public static void LogToSplunk(com.elroria.externalLogging.vos.ExtLogVO logVO)
		{
			SplunkLog(logVO);
		}

		public static void LogError(object messageContainer, LogMessageType messageType)
		{
			Log(LogType.Error, messageContainer, messageType);
		}

		public static void LogWarning(object messageContainer, LogMessageType messageType)
		{
			Log(LogType.Warning, messageContainer, messageType);
		}

		/// <summary>
		/// A warning without a category is filed under game logic.
		/// </summary>
		public static void LogWarning(object messageContainer)
		{
			LogWarning(messageContainer, LogMessageType.GameLogic);
		}

		public static void Log(object messageContainer, LogMessageType messageType)
		{
			Log(LogType.Log, messageContainer, messageType);
		}

		public static void Log(LogType unityType, object messageContainer, LogMessageType messageType)
		{
			if (IsUnitTest)
			{
				System.Console.WriteLine("Unit test Logger wrappper: " + unityType + " " + messageContainer);
				return;
			}

			UnityLog(unityType, messageContainer, messageType);
		}

		private static bool IsMessageAllowed(LogMessageType messageType)
		{
			// Treats LogMessageType as bit flags: with GameLogic and Splunk selected, a GameLogic
			// message passes, while a type sharing no bit with the selection gives 0 and is
			// dropped.
			return (messageType & config.SelectedLogMessages) != 0;
		}

		private static void UnityLog(LogType unityLogType, object messageContainer, LogMessageType messageType)
		{
			// Errors skip the category check, so they reach the console whatever the configuration
			// selects.
			if (unityLogType != LogType.Error && !IsMessageAllowed(messageType))
			{
				return;
			}

			string path = "[" + messageType + "] ";

			switch (unityLogType)
			{
				case LogType.Error:
					// stackTraceLogType is application-wide, so errors, plain logs and exceptions
					// each set it before logging, and warnings use whatever the previous call
					// left.
					Application.stackTraceLogType = StackTraceLogType.ScriptOnly;
					Debug.LogError(path + messageContainer + NewLine);
					break;
				case LogType.Assert:
					break;
				case LogType.Warning:
					Debug.LogWarning(path + messageContainer + NewLine);
					break;
				case LogType.Log:
					Application.stackTraceLogType = StackTraceLogType.None;
					Debug.Log(path + messageContainer + NewLine);
					break;
				case LogType.Exception:
					Application.stackTraceLogType = StackTraceLogType.ScriptOnly;
					System.Exception exception = messageContainer as System.Exception;
					// A payload that is not an exception is wrapped in a new exception whose
					// message carries the category prefix.
					Debug.LogException(exception ?? new System.Exception(path + messageContainer.ToString()));
					break;
				default:
					Debug.LogException(new System.Exception("Unknown log type!"));
					break;
			}
		}

		private static void SplunkLog(com.elroria.externalLogging.vos.ExtLogVO logVO)
		{
			if (IsUnitTest || logVO == null)
			{
				return;
			}

			if (sendExtLogMessageSignal == null)
			{
				// With 255 entries already waiting, later entries are discarded until a signal is
				// connected.
				if (splunkQueue.Count < 255)
				{
					splunkQueue.Enqueue(logVO);
				}
				return;
			}

			sendExtLogMessageSignal.Dispatch(logVO);
		}

		private static LogConfiguration GetCustomConfig()
		{
			Object original = Resources.Load("Configurations/CustomLogConfiguration");
			if (original != null)
			{
				return original as LogConfiguration;
			}

			var build = new System.Text.StringBuilder();
			build.Append("No CustomLogConfiguration found at Resources/Configuration/");
			build.AppendLine("If you want to customize the GGLogs, simply create the ScriptableObject.");
			Debug.LogWarning(build);
			// Used when no asset is found at the load path, so config is set even without a custom
			// asset.
			return new DefaultLogConfiguration();
		}
	}
}
