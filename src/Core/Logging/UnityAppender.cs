using log4net.Appender;
using log4net.Core;

namespace Core.Logging
{
	/// <summary>
	/// Writes core log lines to the engine console: errors and above as errors, warnings as
	/// warnings, everything else as plain log lines.
	/// </summary>
	public class UnityAppender : AppenderSkeleton
	{
		protected override bool RequiresLayout
		{
			get { return true; }
		}

		protected override void Append(LoggingEvent loggingEvent)
		{
			string message = RenderLoggingEvent(loggingEvent);
			if (loggingEvent.Level >= Level.Error)
				UnityEngine.Debug.LogError(message);
			else if (loggingEvent.Level >= Level.Warn)
				UnityEngine.Debug.LogWarning(message);
			else
				UnityEngine.Debug.Log(message);
		}
	}
}
