using System.Collections.Generic;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Core.Logging
{
	/// <summary>
	/// Collects appenders (AddUnity, AddAppender) and attaches them to the core log repository
	/// on Install. Until then the core loggers write nowhere.
	/// </summary>
	public class LoggingModuleInstaller
	{
		private static readonly LoggingModuleInstaller instance = new LoggingModuleInstaller();
		private readonly List<IAppender> appenders = new List<IAppender>();

		public static LoggingModuleInstaller Instance
		{
			get { return instance; }
		}

		public bool Installed { get; private set; }

		/// <summary>
		/// Adds an appender to the engine console; pattern is a log4net conversion pattern such as
		/// "%logger - %message".
		/// </summary>
		public LoggingModuleInstaller AddUnity(string pattern)
		{
			PatternLayout layout = new PatternLayout(pattern);
			layout.ActivateOptions();
			UnityAppender appender = new UnityAppender();
			appender.Layout = layout;
			appender.ActivateOptions();
			return AddAppender(appender);
		}

		public LoggingModuleInstaller AddAppender(IAppender appender)
		{
			appenders.Add(appender);
			return this;
		}

		public void Install()
		{
			Hierarchy hierarchy = (Hierarchy)CoreLoggerFactory.Repository;
			if (appenders.Count > 0)
				BasicConfigurator.Configure(hierarchy, appenders.ToArray());
			appenders.Clear();
			hierarchy.Root.Level = CoreLoggerFactory.ToLog4Net(CoreLoggingSettings.Instance.DefaultLevel);
			hierarchy.Configured = true;
			Installed = true;
		}
	}
}
