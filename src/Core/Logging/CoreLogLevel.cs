namespace Core.Logging
{
	/// <summary>
	/// Implicit values follow declaration order: NONE=0, FATAL=1, up to ALL=6.
	/// </summary>
	public enum CoreLogLevel
	{
		NONE,
		FATAL,
		ERROR,
		WARN,
		INFO,
		DEBUG,
		ALL,

		// Same values under the spelling some callers use.
		None = NONE,
		All = ALL
	}
}
