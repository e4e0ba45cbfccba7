/*
 * Wraps a log4net logger so core code logs through ICoreLogger. Each message call and each enabled
 * check goes straight to the wrapped log. Level converts between CoreLogLevel and the level of the
 * underlying log4net hierarchy logger.
 */
using System;
using log4net;
using Log4NetLogger = log4net.Repository.Hierarchy.Logger;

namespace Core.Logging
{
	/// <summary>
	/// ICoreLogger over a log4net logger of the "Core" repository.
	/// </summary>
	public class CoreLogger : ICoreLogger
	{
		private readonly ILog log;

		public CoreLogger(ILog log)
		{
			this.log = log;
		}

		public void Debug(object message) { log.Debug(message); }

		public void Debug(object message, Exception exception) { log.Debug(message, exception); }

		public void Info(object message) { log.Info(message); }

		public void Info(object message, Exception exception) { log.Info(message, exception); }

		public void Warn(object message) { log.Warn(message); }

		public void Warn(object message, Exception exception) { log.Warn(message, exception); }

		public void Error(object message) { log.Error(message); }

		public void Error(object message, Exception exception) { log.Error(message, exception); }

		public void Fatal(object message) { log.Fatal(message); }

		public void Fatal(object message, Exception exception) { log.Fatal(message, exception); }

		public bool IsDebugEnabled { get { return log.IsDebugEnabled; } }

		public bool IsInfoEnabled { get { return log.IsInfoEnabled; } }

		public bool IsWarnEnabled { get { return log.IsWarnEnabled; } }

		public bool IsErrorEnabled { get { return log.IsErrorEnabled; } }

		public bool IsFatalEnabled { get { return log.IsFatalEnabled; } }

		public CoreLogLevel Level
		{
			get
			{
				// Reads EffectiveLevel, which is the nearest level set on this logger or its
				// ancestors, so a logger with no level of its own reports the root's level. A
				// logger that is not a hierarchy logger reads as NONE.
				Log4NetLogger logger = log.Logger as Log4NetLogger;
				return logger == null ? CoreLogLevel.NONE : CoreLoggerFactory.FromLog4Net(logger.EffectiveLevel);
			}
			set
			{
				// Only a hierarchy logger can take a level; for any other logger the assigned
				// value is dropped.
				Log4NetLogger logger = log.Logger as Log4NetLogger;
				if (logger != null)
					logger.Level = CoreLoggerFactory.ToLog4Net(value);
			}
		}
	}
}
