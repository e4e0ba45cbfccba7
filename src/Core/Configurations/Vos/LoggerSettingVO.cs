using Core.Logging;

namespace Core.Configurations.Vos
{
	/// <summary>
	/// The configured level of one named core logger, applied when the logger is created.
	/// </summary>
	public class LoggerSettingVO
	{
		public LoggerSettingVO(CoreLogLevel level)
		{
			Level = level;
		}

		public CoreLogLevel Level { get; set; }
	}
}
