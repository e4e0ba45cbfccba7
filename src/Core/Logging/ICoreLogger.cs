/*
 * Leveled logger with Debug, Info, Warn, Error and Fatal methods, each with a second overload that
 * takes an Exception. Messages are typed object, so any value can be passed. Each Is...Enabled
 * flag can be checked before building a message that is costly to make.
 */
using System;

namespace Core.Logging
{
	public interface ICoreLogger
	{
		void Debug(object message);

		void Debug(object message, Exception exception);

		void Info(object message);

		void Info(object message, Exception exception);

		void Warn(object message);

		void Warn(object message, Exception exception);

		void Error(object message);

		void Error(object message, Exception exception);

		void Fatal(object message);

		void Fatal(object message, Exception exception);

		bool IsDebugEnabled { get; }

		bool IsInfoEnabled { get; }

		bool IsWarnEnabled { get; }

		bool IsErrorEnabled { get; }

		bool IsFatalEnabled { get; }

		/// <summary>
		/// Settable level from CoreLogLevel, which runs from NONE to ALL and also has None and All
		/// as aliases that hold the same values.
		/// </summary>
		CoreLogLevel Level { get; set; }
	}
}
