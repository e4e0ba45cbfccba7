/*
 * Routes each rendered log4net event to one of three events by level: Error and above to onError,
 * Warn up to Error to onWarn, and everything lower to onDebug.
 */
using System;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Core;
using log4net.Appender;

namespace Core.Logging
{
	public class MockAppender : AppenderSkeleton
	{
		
		public event OnDebug onDebug;
		
		public event OnError  onError;

		public event OnWarn   onWarn;

		protected override void Append(LoggingEvent loggingEvent)
		{
			var  message = RenderLoggingEvent(loggingEvent);
			var eventDel = default(Delegate);

			if (Level.Compare(loggingEvent.Level, Level.Error) >= 0)
			{
				eventDel = onError;
			}
			else if (Level.Compare(loggingEvent.Level, Level.Warn) >= 0)
			{
				eventDel = onWarn;
			}
			else
			{
				eventDel = onDebug;
			}

			// Nothing is raised when the chosen event has no subscribers.
			if (eventDel != null)
			{
				eventDel.DynamicInvoke(message);
			}

		}

	}
}
