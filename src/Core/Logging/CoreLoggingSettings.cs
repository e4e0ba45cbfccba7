using System.Collections.Generic;
using Core.Configurations;
using Core.Configurations.Vos;

namespace Core.Logging
{
	/// <summary>
	/// Configured levels of the core loggers, keyed by logger id (the full class name for
	/// GetLogger&lt;T&gt;). Every logger the factory creates gets an entry, so Settings.Keys lists
	/// all known loggers; a logger's Level setter changes the live logger, not this table.
	/// </summary>
	public class CoreLoggingSettings : CoreSettings<CoreLoggingSettings>
	{
		public CoreLoggingSettings()
		{
			DefaultLevel = CoreLogLevel.WARN;
			Settings = new Dictionary<string, LoggerSettingVO>();
		}

		public CoreLogLevel DefaultLevel { get; set; }

		public Dictionary<string, LoggerSettingVO> Settings { get; private set; }

		public CoreLogLevel LevelFor(string loggerId)
		{
			LoggerSettingVO setting;
			return Settings.TryGetValue(loggerId, out setting) ? setting.Level : DefaultLevel;
		}
	}
}
