/*
 * Writes each rendered log4net event to the console with an ERROR, WARN or DEBUG prefix chosen by
 * level, so Info and other levels below Warn print as DEBUG.
 */
using System;
using log4net.Appender;
using log4net.Core;

namespace Core.Logging
{
	public class TestAppender : AppenderSkeleton
	{

		protected override void Append(LoggingEvent loggingEvent)
		{
			var message = RenderLoggingEvent(loggingEvent);

			if (Level.Compare(loggingEvent.Level, Level.Error) >= 0)
			{
				Console.WriteLine("ERROR " + message);
			}
			else if (Level.Compare(loggingEvent.Level, Level.Warn) >= 0)
			{
				Console.WriteLine("WARN " + message);
			}
			else
			{
				Console.WriteLine("DEBUG " + message);
			}
		}
	}
}
